/*
 * Describes a dictionary record type and can write itself back out as C# source. Each collection
 * property keeps one fixed list and replaces only its contents, and the scalar-property and
 * reference setters then recompute reference defaults. For maps a CLR type to its descriptor or
 * throws. GenerateInitializerCode writes an object initializer through a shared
 * CodeGenerationHelper and hands the same helper to each child descriptor, so nested entries land
 * at the current indentation. Lines are passed as format strings with arguments, so literal braces
 * are written doubled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ultima.ClassDescriptors
{
	/// <summary>
	/// Describes a dictionary: a table of records with its own sequence, constants, lists and link
	/// tables.
	/// </summary>
	[Serializable]
	public class DictionaryDescriptor : ClassDescriptor, IClassDescriptor
	{
		/// <summary>
		/// Created once and readonly, so every getter returns the same non-null list. The setters
		/// only refill these lists.
		/// </summary>
		private readonly List<DictionaryPropertyDescriptor> properties = new List<DictionaryPropertyDescriptor>();
		private readonly List<DictionaryReferenceDescriptor> references = new List<DictionaryReferenceDescriptor>();
		private readonly List<DictionaryListDescriptor> lists = new List<DictionaryListDescriptor>();
		private readonly List<DictionaryLinkTableDescriptor> linkTables = new List<DictionaryLinkTableDescriptor>();
		private readonly List<DictionaryConstantDescriptor> constants = new List<DictionaryConstantDescriptor>();

		public string SequenceName { get; set; }
		public string ParentProperty { get; set; }
		public string DefaultSearchProperty { get; set; }
		public bool IsCached { get; set; }
		public bool IsSmall { get; set; }
		public bool TransparentTranslation { get; set; }
		public bool NotificationEnabled { get; set; }

		/// <summary>
		/// The setters of the lists below copy into the existing lists, as in the other class
		/// descriptors, so lists handed out earlier stay live.
		/// </summary>
		public IList<DictionaryPropertyDescriptor> Properties
		{
			get { return properties; }
			set
			{
				properties.Clear();
				if (value != null)
					properties.AddRange(value);
				// Runs after both this setter and the References setter, so whichever is assigned
				// last sees both lists. Calling Add on the list returned by the getter does not
				// run it.
				UpdateDefaultValuesForReferences();
			}
		}
		/// <summary>
		/// Hands out the live list unchanged; IEnumerable's covariance turns it into the interface
		/// type without a copy.
		/// </summary>
		IEnumerable<IScalarPropertyDescriptor> IClassDescriptor.Properties
		{
			get { return Properties; }
		}

		public IList<DictionaryReferenceDescriptor> References
		{
			get { return references; }
			set
			{
				references.Clear();
				if (value != null)
					references.AddRange(value);
				UpdateDefaultValuesForReferences();
			}
		}
		IEnumerable<IReferencePropertyDescriptor> IClassDescriptor.References
		{
			get { return References; }
		}

		public IList<DictionaryListDescriptor> Lists
		{
			get { return lists; }
			set
			{
				// Unlike Properties and References, this setter and those of LinkTables and
				// Constants do not recompute reference defaults.
				lists.Clear();
				if (value != null)
					lists.AddRange(value);
			}
		}

		public IList<DictionaryLinkTableDescriptor> LinkTables
		{
			get { return linkTables; }
			set
			{
				linkTables.Clear();
				if (value != null)
					linkTables.AddRange(value);
			}
		}

		/// <summary>
		/// Both the dictionary lists and the link tables are collection properties of the record.
		/// </summary>
		IEnumerable<IListPropertyDescriptor> IClassDescriptor.Lists
		{
			// Cast fixes the element type so that Concat accepts the link tables. The sequence is
			// lazy, yields the lists first, and reads the current contents each time it is
			// enumerated. For example, two lists and one link table give three items, with the
			// link table last.
			get { return Lists.Cast<IListPropertyDescriptor>().Concat(LinkTables); }
		}

		public IList<DictionaryConstantDescriptor> Constants
		{
			get { return constants; }
			set
			{
				constants.Clear();
				if (value != null)
					constants.AddRange(value);
			}
		}

		public static DictionaryDescriptor For<T>()
		{
			return For(typeof(T));
		}

		/// <summary>
		/// Throws when the type's descriptor is missing or is not a DictionaryDescriptor, so callers
		/// never get null.
		/// </summary>
		public static DictionaryDescriptor For(Type dictionaryType)
		{
			var result = ClassDescriptor.For(dictionaryType, true) as DictionaryDescriptor;
			if (result == null)
				throw new InvalidOperationException("Type " + dictionaryType.FullName + " doesn't provide DictionaryDescriptor.");
			return result;
		}

		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// Set first on the shared helper, so it holds this dictionary's name while every child
			// descriptor below writes through the same helper. It is not reset when the method
			// ends.
			gen.ResourceTypeName = Name;
			// The fixed members come out one per line in a fixed order. The Guid is written as its
			// string form inside a new Guid(...) call, so the generated object gets the same
			// value.
			gen.AppendLine("new DictionaryDescriptor").AppendLine("{{").Indent()
				.AppendLine("ID = {0},", ID)
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption))
				.AppendLine("Type = {0},", gen.WrapTypeName(Type, Name))
				.AppendLine("ImplementedInterfaces = {0},", gen.WrapList(ImplementedInterfaces))
				.AppendLine("TableName = {0},", gen.WrapString(TableName))
				.AppendLine("MapObjectName = {0},", gen.WrapString(MapObjectName))
				.AppendLine("SequenceName = {0},", gen.WrapString(SequenceName))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("Guid = new Guid({0}),", gen.WrapString(Guid.ToString()))
				.AppendLine("DisplayFormat = {0},", gen.WrapString(DisplayFormat))
				.AppendLine("IsCached = {0},", gen.WrapBool(IsCached))
				.AppendLine("IsSmall = {0},", gen.WrapBool(IsSmall))
				.AppendLine("IsKernel = {0},", gen.WrapBool(IsKernel))
				.AppendLine("TransparentTranslation = {0},", gen.WrapBool(TransparentTranslation))
				.AppendLine("NotificationEnabled = {0},", gen.WrapBool(NotificationEnabled))
				.AppendLine("DefaultSearchProperty = {0},", gen.WrapString(DefaultSearchProperty))
				.AppendLine("ParentProperty = {0},", gen.WrapString(ParentProperty))
				.AppendLine("FilterProperties = {0},", gen.WrapList(FilterProperties))
				.AppendLine("IconName = {0},", gen.WrapIconName(IconName))
				.AppendLine("LargeIconName = {0},", gen.WrapIconName(LargeIconName))
				.AppendLine("Icon = {0},", gen.WrapIcon(IconName, Name))
				.AppendLine("LargeIcon = {0},", gen.WrapIcon(LargeIconName, Name, true));
			// Each collection is written only when it has items. An omitted Properties,
			// References, Lists, LinkTables or Constants keeps the empty list the generated object
			// starts with. The generated initializer assigns Properties before References, so the
			// References setter's recomputation runs last and sees both lists.
			if (Properties.Any())
				gen.AppendLine("Properties = new List<DictionaryPropertyDescriptor>").AppendLine("{{").Indent()
					.ForEach(Properties, p => p.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			if (References.Any())
				gen.AppendLine("References = new List<DictionaryReferenceDescriptor>").AppendLine("{{").Indent()
					.ForEach(References, r => r.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			if (Lists.Any())
				gen.AppendLine("Lists = new List<DictionaryListDescriptor>").AppendLine("{{").Indent()
					.ForEach(Lists, l => l.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			if (LinkTables.Any())
				gen.AppendLine("LinkTables = new List<DictionaryLinkTableDescriptor>").AppendLine("{{").Indent()
					.ForEach(LinkTables, l => l.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			if (LookupProperties.Any())
				gen.AppendLine("LookupProperties = new List<LookupPropertyDescriptor>").AppendLine("{{").Indent()
					.ForEach(LookupProperties, l => l.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			if (Constants.Any())
				gen.AppendLine("Constants = new List<DictionaryConstantDescriptor>").AppendLine("{{").Indent()
					.ForEach(Constants, c => c.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			// Closes the initializer without a trailing comma, unlike the child entries, which end
			// with "}}," so they can sit inside a list initializer.
			gen.Dedent().AppendLine("}}");
		}
	}

	/// <summary>
	/// Scalar property of a dictionary record; translatable properties hold text per language.
	/// </summary>
	[Serializable]
	public class DictionaryPropertyDescriptor : ScalarPropertyDescriptor
	{
		public bool IsTranslatable { get; set; }

		/// <summary>
		/// Type is written through GetMemberName rather than ToString, so the emitted PropertyTypes
		/// member is the one named in that switch. ID and StringSize are written as raw numbers.
		/// </summary>
		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			gen.AppendLine("new DictionaryPropertyDescriptor").AppendLine("{{").Indent()
				.AppendLine("ID = {0},", ID)
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, Name))
				.AppendLine("Type = PropertyTypes.{0},", Type.GetMemberName())
				.AppendLine("ColumnName = {0},", gen.WrapString(ColumnName))
				.AppendLine("DefaultValue = {0},", gen.WrapString(DefaultValue))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("StringSize = {0},", StringSize)
				.AppendLine("IsRequired = {0},", gen.WrapBool(IsRequired))
				.AppendLine("IsTranslatable = {0},", gen.WrapBool(IsTranslatable))
				.Dedent().AppendLine("}},");
		}
	}

	/// <summary>
	/// Reference from a dictionary record to another record through the ThisKey column.
	/// </summary>
	[Serializable]
	public class DictionaryReferenceDescriptor : ReferencePropertyDescriptor
	{
		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// A missing target gives "() => null". Otherwise the emitted lambda names the target's
			// generated StaticClassDescriptor, so the generated code reads it only when the lambda
			// is called, not while the initializer runs.
			var getClassDescriptorExpression = ClassDescriptor == null ? "null" : ClassDescriptor.Name + ".StaticClassDescriptor";
			gen.AppendLine("new DictionaryReferenceDescriptor").AppendLine("{{").Indent()
				.AppendLine("ID = {0},", ID)
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, Name))
				.AppendLine("Type = {0},", gen.WrapString(Type))
				.AppendLine("ThisKey = {0},", gen.WrapString(ThisKey))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("GetClassDescriptor = () => {0},", getClassDescriptorExpression)
				.Dedent().AppendLine("}},");
		}
	}

	/// <summary>
	/// List of child dictionary records whose OtherKey column points at the owner.
	/// </summary>
	[Serializable]
	public class DictionaryListDescriptor : ListPropertyDescriptor
	{
		public override string ListPropertyType
		{
			// For example, Type "Contact" gives "DictionaryTable<Contact>".
			get { return "DictionaryTable<" + Type + ">"; }
		}

		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// Uses the same deferred lambda as DictionaryReferenceDescriptor; here OtherKey names
			// the child's column.
			var getClassDescriptorExpression = ClassDescriptor == null ? "null" : ClassDescriptor.Name + ".StaticClassDescriptor";
			gen.AppendLine("new DictionaryListDescriptor").AppendLine("{{").Indent()
				.AppendLine("ID = {0},", ID)
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, Name))
				.AppendLine("Type = {0},", gen.WrapString(Type))
				.AppendLine("OtherKey = {0},", gen.WrapString(OtherKey))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("GetClassDescriptor = () => {0},", getClassDescriptorExpression)
				.Dedent().AppendLine("}},");
		}
	}
}
