/*
 * Turns object graphs into a tagged byte stream and back. Write picks a marker for each value and
 * writes primitives and a few fixed-size structs inline. It hands arrays and IUltimaSerializable
 * objects to WriteComposite, whose Serialize calls recurse into Write for their members. Read
 * switches on the same marker byte and mirrors each branch, creating composite objects through
 * ReadObject before their Deserialize runs. Both sides share an UltimaSerializationContext that
 * numbers composite values in first-seen order, and kernel class numbers come from the static
 * tables that RegisterKernelType fills, which must match on the writing and reading side.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Ultima.Collections;

namespace Ultima.Serialization
{
	/// <summary>
	/// Compact tagged binary format. Each value starts with a <see cref="RecordMarker"/> byte and
	/// is followed by its data: primitives in BinaryWriter form, enums as their type and a 7-bit
	/// encoded number, types by assembly-qualified name, arrays as element type, length and
	/// elements. IUltimaSerializable objects write themselves: kernel classes under the number
	/// they were registered with, other (metadata) classes under their type name. An object that
	/// occurs again in the same stream is written as a back reference to its first occurrence.
	/// </summary>
	public static class UltimaSerializer
	{
		private static readonly ConcurrentDictionary<int, Type> kernelTypes = new ConcurrentDictionary<int, Type>();
		private static readonly ConcurrentDictionary<Type, int> kernelTypeIds = new ConcurrentDictionary<Type, int>();

		public static void RegisterKernelType<T>(int id)
		{
			// Registration overwrites both maps; registering the same type again under a new id
			// leaves the old id still resolving to that type on read, while writes use the new id.
			kernelTypes[id] = typeof(T);
			kernelTypeIds[typeof(T)] = id;
		}

		public static void Write7BitEncodedInt(this BinaryWriter writer, int value)
		{
			// Casting through uint keeps negative ints at five bytes: -1 becomes 0xFFFFFFFF, where
			// widening straight to long would sign-extend it into ten bytes.
			Write7BitEncodedLong(writer, (uint)value);
		}

		public static int Read7BitEncodedInt(this BinaryReader reader)
		{
			return (int)(uint)Read7BitEncodedLong(reader);
		}

		/// <summary>
		/// Seven bits a byte, lowest first; the high bit marks that another byte follows.
		/// </summary>
		public static void Write7BitEncodedLong(this BinaryWriter writer, long value)
		{
			// Working on ulong makes the shift logical, so the loop ends for negative longs too;
			// they always take ten bytes because their top bit is set.
			var rest = (ulong)value;
			while (rest >= 0x80)
			{
				// Example: 300 is 0x12C; the first byte is its low seven bits plus the
				// continuation bit, 0xAC, then rest becomes 2 and is written as the final byte
				// 0x02.
				writer.Write((byte)(rest | 0x80));
				rest >>= 7;
			}
			writer.Write((byte)rest);
		}

		public static long Read7BitEncodedLong(this BinaryReader reader)
		{
			ulong result = 0;
			// Ten bytes cover the 64 bits of a long (shifts 0 to 63); if the tenth byte still has
			// its continuation bit set, the loop ends and the FormatException below is thrown.
			for (var shift = 0; shift < 70; shift += 7)
			{
				var b = reader.ReadByte();
				result |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0)
				{
					return (long)result;
				}
			}
			throw new FormatException("Invalid 7-bit encoded number.");
		}

		public static void Write(this BinaryWriter writer, object value, UltimaSerializationContext context)
		{
			if (value == null)
			{
				writer.Write((byte)RecordMarker.NullValue);
				return;
			}

			var type = value.GetType();
			// Enums must be caught before the TypeCode switch, because Type.GetTypeCode reports an
			// enum's underlying integer type and the value would otherwise come back as a plain
			// number.
			if (type.IsEnum)
			{
				writer.Write((byte)RecordMarker.EnumValue);
				WriteType(writer, type);
				// The type name goes first so Read can rebuild the enum with Enum.ToObject; the
				// number goes through Int64, so every underlying integer width shares one
				// encoding.
				Write7BitEncodedLong(writer, Convert.ToInt64(value));
				return;
			}

			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean: writer.Write((byte)RecordMarker.BooleanValue); writer.Write((bool)value); return;
				case TypeCode.Byte: writer.Write((byte)RecordMarker.ByteValue); writer.Write((byte)value); return;
				case TypeCode.SByte: writer.Write((byte)RecordMarker.SignedByteValue); writer.Write((sbyte)value); return;
				// Char bytes depend on the BinaryWriter's text encoding, so the BinaryReader must
				// use the same encoding to read them back.
				case TypeCode.Char: writer.Write((byte)RecordMarker.CharValue); writer.Write((char)value); return;
				case TypeCode.Decimal: writer.Write((byte)RecordMarker.DecimalValue); writer.Write((decimal)value); return;
				case TypeCode.Double: writer.Write((byte)RecordMarker.DoubleValue); writer.Write((double)value); return;
				case TypeCode.Single: writer.Write((byte)RecordMarker.FloatValue); writer.Write((float)value); return;
				case TypeCode.Int32: writer.Write((byte)RecordMarker.IntegerValue); writer.Write((int)value); return;
				case TypeCode.UInt32: writer.Write((byte)RecordMarker.UnsignedIntegerValue); writer.Write((uint)value); return;
				case TypeCode.Int64: writer.Write((byte)RecordMarker.LongValue); writer.Write((long)value); return;
				case TypeCode.UInt64: writer.Write((byte)RecordMarker.UnsignedLongValue); writer.Write((ulong)value); return;
				case TypeCode.Int16: writer.Write((byte)RecordMarker.ShortValue); writer.Write((short)value); return;
				case TypeCode.UInt16: writer.Write((byte)RecordMarker.UnsignedShortValue); writer.Write((ushort)value); return;
				case TypeCode.String: writer.Write((byte)RecordMarker.StringValue); writer.Write((string)value); return;
				// ToBinary keeps the DateTime Kind along with the ticks, and FromBinary restores
				// both on read.
				case TypeCode.DateTime: writer.Write((byte)RecordMarker.DateTimeValue); writer.Write(((DateTime)value).ToBinary()); return;
			}

			if (value is TimeSpan)
			{
				writer.Write((byte)RecordMarker.TimeSpanValue);
				writer.Write(((TimeSpan)value).Ticks);
			}
			else if (value is Guid)
			{
				writer.Write((byte)RecordMarker.GuidValue);
				// ToByteArray yields exactly 16 bytes with no length prefix, matching the fixed
				// ReadBytes(16) on read.
				writer.Write(((Guid)value).ToByteArray());
			}
			else if (value is Point)
			{
				var point = (Point)value;
				writer.Write((byte)RecordMarker.PointValue);
				writer.Write(point.X);
				writer.Write(point.Y);
			}
			else if (value is Size)
			{
				var size = (Size)value;
				writer.Write((byte)RecordMarker.SizeValue);
				writer.Write(size.Width);
				writer.Write(size.Height);
			}
			else if (value is Rectangle)
			{
				var rectangle = (Rectangle)value;
				writer.Write((byte)RecordMarker.RectangleValue);
				writer.Write(rectangle.X);
				writer.Write(rectangle.Y);
				writer.Write(rectangle.Width);
				writer.Write(rectangle.Height);
			}
			else if (value is Type)
			{
				// Nullable types are written as their underlying type under a separate marker, and
				// Read wraps Nullable<> around it again, so int? costs the name of int plus a
				// different marker byte.
				var nullableOf = Nullable.GetUnderlyingType((Type)value);
				writer.Write((byte)(nullableOf != null ? RecordMarker.NullableTypeValue : RecordMarker.TypeValue));
				WriteType(writer, nullableOf ?? (Type)value);
			}
			else if (value is IUltimaSerializable || value is Array)
			{
				int index;
				// Only arrays and IUltimaSerializable objects are tracked by identity; a repeated
				// one becomes the back-reference marker plus its index, so shared or cyclic graphs
				// are written once.
				if (context.TryGetIndex(value, out index))
				{
					writer.Write((byte)RecordMarker.BackReference);
					Write7BitEncodedInt(writer, index);
					return;
				}
				// Registering before the contents lets an object that reaches itself through its
				// members hit the back-reference branch instead of recursing without end; Read
				// registers at the same point, which keeps both sides' indices aligned.
				context.AddWritten(value);
				WriteComposite(writer, value, context);
			}
			else
			{
				// No marker has been written at this point, so a rejected type leaves nothing of
				// itself in the stream.
				throw new NotSupportedException("Type " + type.FullName + " cannot be serialized.");
			}
		}

		private static void WriteComposite(BinaryWriter writer, object value, UltimaSerializationContext context)
		{
			var array = value as Array;
			if (array != null)
			{
				writer.Write((byte)RecordMarker.ArrayValue);
				// The element type comes from the array's runtime type, and each element then goes
				// through Write with its own marker, so even an int[] spends a marker byte per
				// element.
				WriteType(writer, array.GetType().GetElementType());
				Write7BitEncodedInt(writer, array.Length);
				foreach (var item in array)
				{
					Write(writer, item, context);
				}
				return;
			}

			int kernelId;
			// IDList and SettingCollection are tested before the kernel registry, so they always
			// get their dedicated markers even if they are also registered as kernel types.
			if (value is IDList)
			{
				writer.Write((byte)RecordMarker.IDListValue);
			}
			else if (value is SettingCollection)
			{
				writer.Write((byte)RecordMarker.SettingCollectionValue);
			}
			else if (kernelTypeIds.TryGetValue(value.GetType(), out kernelId))
			{
				writer.Write((byte)RecordMarker.KernelClassValue);
				Write7BitEncodedInt(writer, kernelId);
			}
			else
			{
				writer.Write((byte)RecordMarker.MetadataClassValue);
				WriteType(writer, value.GetType());
			}
			((IUltimaSerializable)value).Serialize(writer, context);
		}

		public static T Read<T>(this BinaryReader reader, UltimaSerializationContext context)
		{
			return (T)Read(reader, context);
		}

		public static object Read(this BinaryReader reader, UltimaSerializationContext context)
		{
			// The first byte decides how the rest is parsed; a value that is no known marker
			// reaches the default case and throws SerializationException.
			var marker = (RecordMarker)reader.ReadByte();
			switch (marker)
			{
				case RecordMarker.NullValue: return null;
				case RecordMarker.BooleanValue: return reader.ReadBoolean();
				case RecordMarker.ByteValue: return reader.ReadByte();
				case RecordMarker.SignedByteValue: return reader.ReadSByte();
				case RecordMarker.CharValue: return reader.ReadChar();
				case RecordMarker.DecimalValue: return reader.ReadDecimal();
				case RecordMarker.DoubleValue: return reader.ReadDouble();
				case RecordMarker.FloatValue: return reader.ReadSingle();
				case RecordMarker.IntegerValue: return reader.ReadInt32();
				case RecordMarker.UnsignedIntegerValue: return reader.ReadUInt32();
				case RecordMarker.LongValue: return reader.ReadInt64();
				case RecordMarker.UnsignedLongValue: return reader.ReadUInt64();
				case RecordMarker.ShortValue: return reader.ReadInt16();
				case RecordMarker.UnsignedShortValue: return reader.ReadUInt16();
				case RecordMarker.StringValue: return reader.ReadString();
				case RecordMarker.EnumValue:
					var enumType = ReadType(reader);
					return Enum.ToObject(enumType, Read7BitEncodedLong(reader));
				case RecordMarker.DateTimeValue: return DateTime.FromBinary(reader.ReadInt64());
				case RecordMarker.TimeSpanValue: return new TimeSpan(reader.ReadInt64());
				case RecordMarker.GuidValue: return new Guid(reader.ReadBytes(16));
				case RecordMarker.PointValue: return new Point(reader.ReadInt32(), reader.ReadInt32());
				case RecordMarker.SizeValue: return new Size(reader.ReadInt32(), reader.ReadInt32());
				case RecordMarker.RectangleValue: return new Rectangle(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
				case RecordMarker.TypeValue: return ReadType(reader);
				case RecordMarker.NullableTypeValue: return typeof(Nullable<>).MakeGenericType(ReadType(reader));
				// The index counts the composite values this context has already read, in the
				// order AddRead registered them.
				case RecordMarker.BackReference: return context.GetRead(Read7BitEncodedInt(reader));
				case RecordMarker.ArrayValue:
					var elementType = ReadType(reader);
					var array = Array.CreateInstance(elementType, Read7BitEncodedInt(reader));
					// Added before its elements are read, at the same point the writer called
					// AddWritten, so an element that back-references this array resolves to it.
					context.AddRead(array);
					for (var i = 0; i < array.Length; i++)
					{
						array.SetValue(Read(reader, context), i);
					}
					return array;
				case RecordMarker.IDListValue: return ReadObject(reader, typeof(IDList), context);
				case RecordMarker.SettingCollectionValue: return ReadObject(reader, typeof(SettingCollection), context);
				case RecordMarker.KernelClassValue:
					var id = Read7BitEncodedInt(reader);
					Type kernelType;
					if (!kernelTypes.TryGetValue(id, out kernelType))
					{
						// The id must have been registered through RegisterKernelType in this
						// process before reading, or the rest of the stream cannot be interpreted.
						throw new SerializationException("Unknown kernel type " + id + ".");
					}
					return ReadObject(reader, kernelType, context);
				case RecordMarker.MetadataClassValue: return ReadObject(reader, ReadType(reader), context);
				default:
					throw new SerializationException("Unknown record marker " + (int)marker + ".");
			}
		}

		private static object ReadObject(BinaryReader reader, Type type, UltimaSerializationContext context)
		{
			// The type is checked before any instance is created, so a resolved name of a class
			// that does not implement IUltimaSerializable fails without running its constructor.
			if (!typeof(IUltimaSerializable).IsAssignableFrom(type))
			{
				throw new SerializationException("Type " + type.FullName + " cannot be deserialized.");
			}
			// The true argument allows a non-public parameterless constructor; a type with no
			// parameterless constructor throws here.
			var value = (IUltimaSerializable)Activator.CreateInstance(type, true);
			// Registered before Deserialize so members that refer back to this object, or to
			// objects read after it, get the same indices the writer assigned.
			context.AddRead(value);
			value.Deserialize(reader, context);
			return value;
		}

		private static void WriteType(BinaryWriter writer, Type type)
		{
			// The assembly-qualified name carries the assembly identity, so the reading side must
			// be able to load that assembly.
			writer.Write(type.AssemblyQualifiedName);
		}

		private static Type ReadType(BinaryReader reader)
		{
			// throwOnError makes an unresolvable name raise an exception instead of returning
			// null.
			return Type.GetType(reader.ReadString(), true);
		}
	}
}
