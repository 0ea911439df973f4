/*
 * Describes a table part record type and writes it back out as C# source, in the same way as the
 * dictionary descriptor but with only scalar properties, references and lookup properties. The
 * setters refill fixed lists and recompute reference defaults, and For resolves a type or throws.
 * GenerateInitializerCode emits an object initializer in which each child descriptor writes its
 * own entry through the shared helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ultima.ClassDescriptors
{
	/// <summary>
	/// Describes a table part: the rows a document holds, with the system columns of
	/// <see cref="TablePartPropertyDescriptor"/>.
	/// </summary>
	[Serializable]
	public class TablePartDescriptor : ClassDescriptor, IClassDescriptor
	{
		/// <summary>
		/// Never reassigned, so lists obtained from the getters stay in step with later setter
		/// calls.
		/// </summary>
		private readonly List<TablePartPropertyDescriptor> properties = new List<TablePartPropertyDescriptor>();
		private readonly List<TablePartReferenceDescriptor> references = new List<TablePartReferenceDescriptor>();

		public IList<TablePartPropertyDescriptor> Properties
		{
			get { return properties; }
			set
			{
				properties.Clear();
				if (value != null)
					properties.AddRange(value);
				// Recomputed here and in the References setter; items added directly to the
				// returned list skip this step.
				UpdateDefaultValuesForReferences();
			}
		}
		/// <summary>
		/// Exposes the same list through covariance, without a copy.
		/// </summary>
		IEnumerable<IScalarPropertyDescriptor> IClassDescriptor.Properties
		{
			get { return Properties; }
		}

		public IList<TablePartReferenceDescriptor> References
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

		public static TablePartDescriptor For<T>()
		{
			return For(typeof(T));
		}

		/// <summary>
		/// Throws when the type's descriptor is missing or is not a TablePartDescriptor.
		/// </summary>
		public static TablePartDescriptor For(Type tablePartType)
		{
			// The as cast turns a descriptor of any other kind into null, so the single check
			// covers that case.
			var result = ClassDescriptor.For(tablePartType, true) as TablePartDescriptor;
			if (result == null)
				throw new InvalidOperationException("Type " + tablePartType.FullName + " doesn't provide TablePartDescriptor.");
			return result;
		}

		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// Stored on the helper before anything is written and left there, so the child entries
			// below are written while it holds this table part's name.
			gen.ResourceTypeName = Name;
			gen.AppendLine("new TablePartDescriptor").AppendLine("{{").Indent()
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
				.AppendLine("FilterProperties = {0},", gen.WrapList(FilterProperties));
			// Only non-empty collections are written. Properties comes before References, so in
			// the generated code the References setter runs last.
			if (Properties.Any())
				gen.AppendLine("Properties = new List<TablePartPropertyDescriptor>").AppendLine("{{").Indent()
					.ForEach(Properties, p => p.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			if (References.Any())
				gen.AppendLine("References = new List<TablePartReferenceDescriptor>").AppendLine("{{").Indent()
					.ForEach(References, r => r.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			if (LookupProperties.Any())
				gen.AppendLine("LookupProperties = new List<LookupPropertyDescriptor>").AppendLine("{{").Indent()
					.ForEach(LookupProperties, l => l.GenerateInitializerCode(gen)).Dedent().AppendLine("}},");
			gen.Dedent().AppendLine("}}");
		}
	}

	/// <summary>
	/// Reference from a table part row to a dictionary record.
	/// </summary>
	[Serializable]
	public class TablePartReferenceDescriptor : ReferencePropertyDescriptor
	{
		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// A null target writes "() => null". Otherwise the generated lambda names the target's
			// StaticClassDescriptor and reads it only when called.
			var getClassDescriptorExpression = ClassDescriptor == null ? "null" : ClassDescriptor.Name + ".StaticClassDescriptor";
			gen.AppendLine("new TablePartReferenceDescriptor").AppendLine("{{").Indent()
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
}
