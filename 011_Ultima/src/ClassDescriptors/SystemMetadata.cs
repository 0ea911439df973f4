/*
 * Builds C# source text that recreates descriptor objects as object initializers.
 * CodeGenerationHelper collects tab-indented lines in a StringBuilder, and each descriptor's
 * GenerateInitializerCode writes its own block into the shared helper. Nested descriptors write
 * into that same helper between Indent and Dedent, so their blocks land inside the parent's braces
 * at the right depth. The Wrap methods turn runtime values into C# expressions. When ResourceName
 * is set, captions and icons become ResourceHelper lookups keyed by ResourceTypeName, which
 * DocumentDescriptor sets before writing its children.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using NLog;
using Ultima.Collections;
using Ultima.Toolbox;

namespace Ultima.ClassDescriptors
{
	public class CodeGenerationHelper
	{
		public CodeGenerationHelper()
		{
		}
		/// <summary>
		/// Uses a fresh helper, so the result holds only the text for this one value at the given
		/// starting depth.
		/// </summary>
		public static string GenerateText(IInitializerCodeGenerator value, int indent = 0, string resourceName = null,
			string resourceTypeName = null)
		{
			var helper = new CodeGenerationHelper { IndentLevel = indent, ResourceName = resourceName, ResourceTypeName = resourceTypeName };
			value.GenerateInitializerCode(helper);
			return helper.Text;
		}

		private string resourceTypeName;
		public string ResourceTypeName
		{
			get { return resourceTypeName; }
			set { resourceTypeName = value; }
		}
		private string resourceName;
		public string ResourceName
		{
			get { return resourceName; }
			set { resourceName = value; }
		}
		/// <summary>
		/// A null, empty or whitespace ResourceName turns localization off, and WrapLocalizedString
		/// then falls back to a plain literal.
		/// </summary>
		public bool UseResources => !string.IsNullOrWhiteSpace(ResourceName);
		private readonly StringBuilder text = new StringBuilder();
		public string Text => text.ToString();
		private int indentLevel;
		private int IndentLevel
		{
			get { return indentLevel; }
			set { indentLevel = value; }
		}

		public CodeGenerationHelper Indent()
		{
			IndentLevel += 1;
			return this;
		}

		public CodeGenerationHelper Dedent()
		{
			// Clamps at zero, so an extra Dedent cannot leave a negative depth.
			if ((IndentLevel -= 1) < 0)
				IndentLevel = 0;
			return this;
		}

		public CodeGenerationHelper AppendLine(string format, params object[] arguments)
		{
			// Writes one tab per level, so depth 2 prefixes the line with two tabs.
			Enumerable.Range(0, IndentLevel).ForEach(_ => text.Append("\t"));
			// The format goes through AppendFormat, so any literal brace in it must be doubled.
			// That is why callers write "{{" and "}}". Values passed as arguments are not parsed,
			// so braces inside them are safe.
			text.AppendFormat(format, arguments);
			text.AppendLine();
			return this;
		}

		public string WrapString(string value)
		{
			switch (value)
			{
				case null:
					return "null";
				case "":
					return "string.Empty";
				default:
					// Backslashes are escaped first so the backslashes added for quotes and line
					// breaks are not doubled again. For example, a"b\c becomes "a\"b\\c".
					return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
			}
		}

		public string WrapBool(bool? value)
		{
			if (value == null)
				return "null";
			if (value == false)
				return "false";
			return "true";
		}

		public string WrapLocalizedString(string value, string resourceStringName = null)
		{
			if (!UseResources)
				return WrapString(value);
			// For ResourceTypeName "Invoice" and resourceStringName "Total" the key is
			// "Invoice_Total". Without a resourceStringName it is just "Invoice".
			var itemName = ResourceTypeName +
				(string.IsNullOrWhiteSpace(resourceStringName) ? string.Empty : "_" + resourceStringName);
			return "ResourceHelper.GetString(typeof({TypeName}).Assembly, {ResourceName}, {ItemName})".FormatWith(new
			                                                                              {
			                                                                              	TypeName = ResourceTypeName,
			                                                                              	ResourceName = WrapString(ResourceName),
			                                                                              	ItemName = WrapString(itemName)
			                                                                              });
		}

		public string WrapIcon(string name, string value, bool large = false)
		{
			if (string.IsNullOrEmpty(name))
				return WrapString(name);
			// The resource key depends only on ResourceTypeName and size, giving e.g.
			// "Invoice_CmdIcon" or "Invoice_LargeCmdIcon". The icon name only decides whether a
			// lookup is emitted at all.
			var itemName = large ? "LargeCmdIcon" : "CmdIcon";
			var fullItemName = string.Format("{0}_{1}", ResourceTypeName, itemName);
			return "(System.Drawing.Bitmap)ResourceHelper.GetObject(typeof({TypeName}).Assembly, {ResourceName}, {ItemName})".FormatWith(new
			{
				TypeName = ResourceTypeName,
				ResourceName = WrapString(ResourceName),
				ItemName = WrapString(fullItemName)
			});
		}

		public string WrapIconName(string name)
		{
			switch (name)
			{
				case null:
					return "null";
				case "":
					return "string.Empty";
				default:
					// Emits a verbatim literal, so backslashes in a path are kept as written
					// without escaping.
					return "@\"" + name + "\"";
			}
		}

		public string WrapList(IEnumerable<string> strings)
		{
			// An empty sequence still yields a constructed list rather than null. ["a","b"] yields
			// new List<string> { "a", "b" }.
			if (!strings.Any())
				return "new List<string>()";
			return string.Format("new List<string> {{ {0} }}", string.Join(", ", strings.Select(WrapString)));
		}
		public string WrapCode(IInitializerCodeGenerator value, bool indent = false)
		{
			string result = "null";
			if (value != null)
				result = GenerateText(value, indent ? IndentLevel + 1 : IndentLevel, ResourceName, null).Trim();
			return result;
		}

		public string WrapTypeName(Type type, string name = null)
		{
			// A given Type takes precedence over the name. When both are missing the emitted
			// expression is null.
			if (type != null)
				return "typeof({Name})".FormatWith(type);
			if (!string.IsNullOrWhiteSpace(name))
				return "typeof({Name})".FormatWith(new {Name = name});
			return "null";
		}
		/// <summary>
		/// Returns this so the loop can sit inside a fluent chain between Indent and Dedent, as the
		/// document generator does for child lists.
		/// </summary>
		public CodeGenerationHelper ForEach<T>(IEnumerable<T> items, Action<T> action)
		{
			Guard.NotNull(() => items, items);
			Guard.NotNull(() => action, action);
			items.ForEach(action);
			return this;
		}
	}
	
	#region Link Tables
	public class DictionaryLinkTableDescriptor : ListPropertyDescriptor, IListPropertyDescriptor
	{
		public DictionaryLinkTableDescriptor()
		{
		}
		public LinkTableDescriptor LinkTableDescriptor
		{
			// Yields null when the class descriptor is absent or is not a LinkTableDescriptor.
			get { return ClassDescriptor as LinkTableDescriptor; }
		}
		public override string ListPropertyType
		{
			// For a Type of "Order" this gives "LinkTable<Order>".
			get { return "LinkTable<" + Type + ">"; }
		}
		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// Emitted as the body of a lambda, e.g. "Order.StaticClassDescriptor", so the
			// generated code resolves the descriptor only when the getter is called.
			var classDescriptorGetter = ClassDescriptor == null
			                            	?
											"null"
											:
			                            	ClassDescriptor.Name + ".StaticClassDescriptor";

			// Closes with "}," because this block is written as an element inside the parent's
			// collection initializer. The caption key uses this property's Name.
			gen.AppendLine("new DictionaryLinkTableDescriptor").AppendLine("{{").Indent()
				.AppendLine("ID = {0},", ID)
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, Name))
				.AppendLine("Type = {0},", gen.WrapString(Type))
				.AppendLine("OtherKey = {0},", gen.WrapString(OtherKey))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("GetClassDescriptor = () => {0},", classDescriptorGetter)
				.Dedent().AppendLine("}},");
		}
	}
	#endregion
	
	#region Documents
	public class DocumentDescriptor : ClassDescriptor, IClassDescriptor
	{
		/// <summary>
		/// The setters refill these lists instead of replacing them, so references handed out by
		/// the getters stay valid. Assigning null leaves a list empty.
		/// </summary>
		private readonly List<DocumentPropertyDescriptor> properties = new List<DocumentPropertyDescriptor>();
		private readonly List<DocumentReferenceDescriptor> references = new List<DocumentReferenceDescriptor>();
		private readonly List<DocumentTablePartDescriptor> tableParts = new List<DocumentTablePartDescriptor>();
		public const string ClassSuffix = "Document";
		public DocumentDescriptor()
		{
			ImplementedInterfaces.Add("IDocument");
		}
		public string SequenceName
		{
			// Every document returns the same sequence name.
			get { return "DOCUMENTS_SEQ"; }
		}
		public IList<DocumentPropertyDescriptor> Properties
		{
			get { return properties; }
			set
			{
				properties.Clear();
				if (value != null)
					properties.AddRange(value);
				// Default values for references are recomputed after each replacement of
				// Properties or References. Replacing TableParts does not trigger this.
				UpdateDefaultValuesForReferences();
			}
		}
		IEnumerable<IScalarPropertyDescriptor> IClassDescriptor.Properties
		{
			get { return Properties; }
		}
		public IList<DocumentReferenceDescriptor> References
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

		public IList<DocumentTablePartDescriptor> TableParts
		{
			get { return tableParts; }
			set
			{
				tableParts.Clear();
				if (value != null)
					tableParts.AddRange(value);
			}
		}
		IEnumerable<IListPropertyDescriptor> IClassDescriptor.Lists
		{
			get { return TableParts; }
		}
		public new string DisplayFormat
		{
			get
			{
				// The "{Description}" default is written into the base property on first read, so
				// later reads through the base see it too.
				if (string.IsNullOrWhiteSpace(base.DisplayFormat))
					base.DisplayFormat = "{Description}";
				return base.DisplayFormat;
			}
			set { base.DisplayFormat = value; }
		}
		public static DocumentDescriptor For<T>()
		{
			return For(typeof(T));
		}
		public static DocumentDescriptor For(Type documentType)
		{
			// Any result other than a DocumentDescriptor, including null, ends in
			// InvalidOperationException.
			var result = For(documentType, true) as DocumentDescriptor;
			if (result == null)
				throw new InvalidOperationException("Type " + documentType.FullName +
					" doesn't provide DocumentDescriptor.");
			return result;
		}
		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// Set before the children are written so their localized captions get keys like
			// "<DocumentName>_<PropertyName>". The value stays on the helper afterwards.
			gen.ResourceTypeName = Name;
			gen.AppendLine("new DocumentDescriptor").AppendLine("{{").Indent()
				.AppendLine("ID = {0},", ID)
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption))
				.AppendLine("Type = {0},", gen.WrapTypeName(Type, Name))
				.AppendLine("ImplementedInterfaces = {0},", gen.WrapList(ImplementedInterfaces))
				.AppendLine("TableName = {0},", gen.WrapString(TableName))
				.AppendLine("MapObjectName = {0},", gen.WrapString(MapObjectName))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("Guid = new Guid({0}),", gen.WrapString(Guid.ToString()))
				.AppendLine("DisplayFormat = {0},", gen.WrapString(DisplayFormat))
				.AppendLine("FilterProperties = {0},", gen.WrapList(FilterProperties))
				.AppendLine("IconName = {0},", gen.WrapIconName(IconName))
				.AppendLine("LargeIconName = {0},", gen.WrapIconName(LargeIconName))
				.AppendLine("Icon = {0},", gen.WrapIcon(IconName, Name))
				.AppendLine("LargeIcon = {0},", gen.WrapIcon(LargeIconName, Name, true));
			// Empty collections are skipped entirely, so the generated initializer lists only
			// non-empty child collections. Each child writes its own trailing comma.
			if (Properties.Any())
				gen.AppendLine("Properties = new List<DocumentPropertyDescriptor>").AppendLine("{{").Indent()
					.ForEach(Properties, p => p.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			if (References.Any())
				gen.AppendLine("References = new List<DocumentReferenceDescriptor>").AppendLine("{{").Indent()
					.ForEach(References, r => r.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			if (TableParts.Any())
				gen.AppendLine("TableParts = new List<DocumentTablePartDescriptor>").AppendLine("{{").Indent()
					.ForEach(TableParts, p => p.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			if (LookupProperties.Any())
				gen.AppendLine("LookupProperties = new List<LookupPropertyDescriptor>").AppendLine("{{").Indent()
					.ForEach(LookupProperties, l => l.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			// Ends without a comma because the document block is the outermost expression.
			gen.Dedent().AppendLine("}}");
		}
	}

	public class DocumentPropertyDescriptor : ScalarPropertyDescriptor
	{
		/// <summary>
		/// Matching uses the HashSet default comparer and is case-sensitive, so "id" is not a
		/// system property.
		/// </summary>
		private static readonly HashSet<string> systemProperties = new HashSet<string>(new[]
		{
			"ID", "TypeID", "SubtypeID", "CreatorID", "CreationDate", "TransactionDate", "Description", "Comments",
			"TotalsList", "Deleted", "Version"
		});
		public DocumentPropertyDescriptor()
		{
		}
		public static HashSet<string> SystemProperties
		{
			// Hands out a copy, so callers cannot change the shared set.
			get { return new HashSet<string>(systemProperties); }
		}
		public override bool IsRequired
		{
			// A primary key always reports as required, whatever was assigned.
			get { return IsPrimaryKey || base.IsRequired; }
			set { base.IsRequired = value; }
		}
		public override bool IsPrimaryKey
		{
			// Derived purely from Name "ID" with type Long, and assignments are ignored. An "ID"
			// of any other type is not a key.
			get { return Name == "ID" && Type == PropertyTypes.Long; }
			set {}
		}
		private bool isMultilanguage = false;
		public bool IsMultilanguage
		{
			get { return isMultilanguage; }
			set { isMultilanguage = value; }
		}

		public override bool IsSystemProperty
		{
			// Computed from the name, and assignments are ignored.
			get { return systemProperties.Contains(Name); }
			set {}
		}

		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// IsRequired is emitted from the computed getter, so a primary key is written as true
			// even if it was never set.
			gen.AppendLine("new DocumentPropertyDescriptor").AppendLine("{{").Indent()
				.AppendLine("ID = {0},", ID)
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, Name))
				.AppendLine("Type = PropertyTypes.{0},", Type.GetMemberName())
				.AppendLine("ColumnName = {0},", gen.WrapString(ColumnName))
				.AppendLine("DefaultValue = {0},", gen.WrapString(DefaultValue))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("StringSize = {0},", StringSize)
				.AppendLine("IsRequired = {0},", gen.WrapBool(IsRequired))
				.AppendLine("IsMultilanguage = {0},", gen.WrapBool(IsMultilanguage))
				.Dedent().AppendLine("}},");
		}
	}
	#endregion
}
