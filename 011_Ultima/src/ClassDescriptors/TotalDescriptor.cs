using System;
using System.Collections.Generic;

namespace Ultima.ClassDescriptors
{
	/// <summary>
	/// Describes a total (an accounting register): its dimensions (coordinates) and variables
	/// (values), and the CLR types of its transactions and balances.
	/// </summary>
	[Serializable]
	public class TotalDescriptor : ClassDescriptor
	{
		private IList<TotalDimensionDescriptor> dimensions = new List<TotalDimensionDescriptor>();
		private IList<TotalVariableDescriptor> variables = new List<TotalVariableDescriptor>();

		public IList<TotalDimensionDescriptor> Dimensions
		{
			get { return dimensions; }
			set { dimensions = value ?? new List<TotalDimensionDescriptor>(); }
		}

		public IList<TotalVariableDescriptor> Variables
		{
			get { return variables; }
			set { variables = value ?? new List<TotalVariableDescriptor>(); }
		}

		/// <summary>
		/// A double-entry total takes its transactions in pairs of opposite sign.
		/// </summary>
		public bool IsDoubleEntry { get; set; }
		public Type TransactionType { get; set; }
		public Type BalanceType { get; set; }
		public Type DetailedTransactionType { get; set; }

		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			gen.ResourceTypeName = Name;
			gen.AppendLine("new TotalDescriptor").AppendLine("{{").Indent()
				.AppendLine("ID = {0},", ID)
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption))
				.AppendLine("Type = {0},", gen.WrapTypeName(Type, Name))
				.AppendLine("TableName = {0},", gen.WrapString(TableName))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("IsDoubleEntry = {0},", gen.WrapBool(IsDoubleEntry))
				.AppendLine("TransactionType = {0},", gen.WrapTypeName(TransactionType))
				.AppendLine("BalanceType = {0},", gen.WrapTypeName(BalanceType))
				.AppendLine("DetailedTransactionType = {0},", gen.WrapTypeName(DetailedTransactionType))
				.AppendLine("Dimensions = new List<TotalDimensionDescriptor>").AppendLine("{{").Indent()
				.ForEach(Dimensions, d => d.GenerateInitializerCode(gen)).Dedent().AppendLine("}},")
				.AppendLine("Variables = new List<TotalVariableDescriptor>").AppendLine("{{").Indent()
				.ForEach(Variables, v => v.GenerateInitializerCode(gen)).Dedent().AppendLine("}},")
				.Dedent().AppendLine("}}");
		}
	}

	/// <summary>
	/// A coordinate of a total: a column holding the ID of a record of the referenced dictionary.
	/// </summary>
	[Serializable]
	public class TotalDimensionDescriptor : BaseDescriptor
	{
		public string ColumnName { get; set; }
		/// <summary>
		/// Operational dimensions take part in the operational balance.
		/// </summary>
		public bool IsOperational { get; set; }
		public Func<IClassDescriptor> GetClassDescriptor { get; set; }

		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			var classDescriptor = GetClassDescriptor == null ? null : GetClassDescriptor();
			gen.AppendLine("new TotalDimensionDescriptor").AppendLine("{{").Indent()
				.AppendLine("ID = {0},", ID)
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, Name))
				.AppendLine("ColumnName = {0},", gen.WrapString(ColumnName))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("IsOperational = {0},", gen.WrapBool(IsOperational))
				.AppendLine("GetClassDescriptor = () => {0},", classDescriptor == null ? "null" : classDescriptor.Name + ".StaticClassDescriptor")
				.Dedent().AppendLine("}},");
		}
	}

	/// <summary>
	/// A value of a total, such as an amount or a quantity.
	/// </summary>
	[Serializable]
	public class TotalVariableDescriptor : BaseDescriptor
	{
		public string ColumnName { get; set; }
		public bool IsOperational { get; set; }

		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			gen.AppendLine("new TotalVariableDescriptor").AppendLine("{{").Indent()
				.AppendLine("ID = {0},", ID)
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, Name))
				.AppendLine("ColumnName = {0},", gen.WrapString(ColumnName))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("IsOperational = {0},", gen.WrapBool(IsOperational))
				.Dedent().AppendLine("}},");
		}
	}
}
