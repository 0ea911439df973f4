/*
 * Describes a single-valued property such as a date, integer or GUID, mapped to a column, and
 * emits C# initializer source that rebuilds it. Its type name and CLR type come from the
 * PropertyTypes value, with the nullable form chosen whenever the property is not required.
 * Equality checks naming, typing, column, default and key flags. The hash mixes a subset of those
 * same fields.
 */
using System;
using System.Collections.Generic;

namespace Ultima.ClassDescriptors
{
	/// <summary>
	/// Describes scalar properties, i.e. properties that can not be described as another instance of a class. Dates, Integers and GUIDs are examples of scalar properties.
	/// </summary>
	[Serializable]
	public class ScalarPropertyDescriptor : BaseDescriptor, IScalarPropertyDescriptor
	{
		public virtual PropertyTypes Type { get; set; }
		/// <summary>
		/// Passes !IsRequired, so an optional property asks for the nullable form of its type.
		/// </summary>
		public virtual string TypeName { get { return this.Type.GetTypeName(!this.IsRequired); } }

		/// <summary>
		/// Gets the CLR Type that will be used to save the value of property instances. 
		/// </summary>
		public Type DataType { get { return this.Type.GetType(!this.IsRequired); } }
		public string ColumnName { get; set; }
		public string DefaultValue { get; set; }
		public int StringSize { get; set; }
		public virtual bool IsPrimaryKey { get; set; }
		public virtual bool IsRequired { get; set; }
		public virtual bool IsSystemProperty { get; set; }

		/// <summary>
		/// Type, Name and ColumnName are all compared in Equals, so equal descriptors hash alike;
		/// the enum value is cast to int and XORed in.
		/// </summary>
		public override int GetHashCode()
		{
			var eq = EqualityComparer<string>.Default;
			unchecked
			{
				int result = 19088743;
				result ^= (int)this.Type;
				result ^= eq.GetHashCode(this.Name);
				result ^= eq.GetHashCode(this.ColumnName);
				return result;
			}
		}

		public override bool Equals(object obj)
		{
			var that = obj as ScalarPropertyDescriptor;
			if (that == null)
			{
				return false;
			}

			if (that.Name != this.Name || that.Caption != this.Caption || that.Comments != this.Comments)
			{
				return false;
			}

			// StringSize and IsSystemProperty are not compared, so descriptors differing only in
			// those are equal.
			if (that.Type != this.Type || that.ColumnName != this.ColumnName || that.DefaultValue != this.DefaultValue
				|| that.IsRequired != this.IsRequired || that.IsPrimaryKey != this.IsPrimaryKey)
			{
				return false;
			}

			return true;
		}

		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// Booleans are written as the literals true or false, and the type as a PropertyTypes
			// member by name, so the output compiles as C#.
			gen
			.AppendLine("new ScalarPropertyDescriptor")
			.AppendLine("{{")
			.Indent()
				.AppendLine("Name = {0},", gen.WrapString(this.Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(this.Caption, this.Name))
				.AppendLine("Type = PropertyTypes.{0},", this.Type.GetMemberName())
				.AppendLine("ColumnName = {0},", gen.WrapString(this.ColumnName))
				.AppendLine("DefaultValue = {0},", gen.WrapString(this.DefaultValue))
				.AppendLine("Comments = {0},", gen.WrapString(this.Comments))
				.AppendLine("StringSize = {0},", this.StringSize)
				.AppendLine("IsRequired = {0},", this.IsRequired ? "true" : "false")
				.AppendLine("IsPrimaryKey = {0},", this.IsPrimaryKey ? "true" : "false")
			.Dedent()
			.AppendLine("}},");
		}
	}
}
