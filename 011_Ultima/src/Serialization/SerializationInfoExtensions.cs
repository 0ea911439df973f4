using System.IO;
using System.Runtime.Serialization;

namespace Ultima.Serialization
{
	/// <summary>
	/// Lets an <see cref="IUltimaSerializable"/> class implement ISerializable: its own binary
	/// form is stored as one byte array in the SerializationInfo.
	/// </summary>
	public static class SerializationInfoExtensions
	{
		private const string DataKey = "UltimaData";

		public static void Save(this SerializationInfo info, IUltimaSerializable value)
		{
			using (var stream = new MemoryStream())
			using (var writer = new BinaryWriter(stream))
			{
				var context = new UltimaSerializationContext();
				context.AddWritten(value);
				value.Serialize(writer, context);
				writer.Flush();
				info.AddValue(DataKey, stream.ToArray());
			}
		}

		public static void Load(this SerializationInfo info, IUltimaSerializable value)
		{
			var data = (byte[])info.GetValue(DataKey, typeof(byte[]));
			using (var reader = new BinaryReader(new MemoryStream(data)))
			{
				var context = new UltimaSerializationContext();
				context.AddRead(value);
				value.Deserialize(reader, context);
			}
		}
	}
}
