/*
 * Describes a collection property whose elements are another described class, and emits C#
 * initializer source that rebuilds it. The associated class descriptor comes from a delegate, so
 * it is read only when asked for and is null if no delegate is set. Equality compares identity
 * text plus Type and OtherKey, and the hash uses a subset of those fields.
 */
using System;
using System.Collections.Generic;

namespace Ultima.ClassDescriptors
{
	/// <summary>
	/// Describes non scalar properties, i.e. properties whose type can be described using an IClassDescriptor.
	/// </summary>
	[Serializable]
	public class ListPropertyDescriptor : BaseDescriptor, IListPropertyDescriptor
	{
		public string Type { get; set; }
		public string OtherKey { get; set; }
		/// <summary>
		/// A property counts as an association only when OtherKey has non-whitespace text; null,
		/// empty or blank keys give false.
		/// </summary>
		public bool IsAssociation { get { return !string.IsNullOrWhiteSpace(OtherKey); } }
		/// <summary>
		/// For example, Type "Order" gives "EditableList&lt;Order&gt;"; a null Type gives
		/// "EditableList&lt;&gt;".
		/// </summary>
		public virtual string ListPropertyType { get { return "EditableList<" + Type + ">"; } }
		public virtual string ListPropertyParameters { get; set; }

		/// <summary>
		/// Gets the class descriptor of the associated class, if any.
		/// </summary>
		public IClassDescriptor ClassDescriptor { get { return this.GetClassDescriptor == null ? null : this.GetClassDescriptor(); } }

		/// <summary>
		/// Function to get the class descriptor for the associated class, if any.
		/// </summary>
		public Func<IClassDescriptor> GetClassDescriptor { get; set; }

		/// <summary>
		/// Hashes only Type and OtherKey, both of which Equals also checks, so equal descriptors
		/// get equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			var eq = EqualityComparer<string>.Default;
			unchecked
			{
				int result = 54880137;
				result ^= eq.GetHashCode(this.Type);
				result ^= eq.GetHashCode(this.OtherKey);
				return result;
			}
		}

		public override bool Equals(object obj)
		{
			var that = obj as ListPropertyDescriptor;
			if (that == null)
			{
				return false;
			}

			// ListPropertyParameters and the GetClassDescriptor delegate play no part in equality.
			if (that.Name != this.Name || that.Caption != this.Caption || that.Comments != this.Comments)
			{
				return false;
			}

			if (that.Type != this.Type || that.OtherKey != this.OtherKey)
			{
				return false;
			}

			return true;
		}

		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// Emitted source refers to the target class's StaticClassDescriptor member by name, or
			// to the literal null when no descriptor resolves.
			string getClassDescriptorExpression = (this.ClassDescriptor == null) ? "null" 
					: this.ClassDescriptor.Name + ".StaticClassDescriptor";

			gen
			.AppendLine("new ListPropertyDescriptor")
			.AppendLine("{{")
			.Indent()
				.AppendLine("Name = {0},", gen.WrapString(this.Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(this.Caption, this.Name))
				.AppendLine("Type = {0},", gen.WrapString(this.Type))
				.AppendLine("OtherKey = {0},", gen.WrapString(this.OtherKey))
				.AppendLine("Comments = {0},", gen.WrapString(this.Comments))
				.AppendLine("ListPropertyParameters = {0},", gen.WrapString(this.ListPropertyParameters))
				.AppendLine("GetClassDescriptor = () => {0},", getClassDescriptorExpression)
			.Dedent()
			.AppendLine("}},");
		}
	}
}
