/*
 * Describes one column of a table part, which is a child table of a document, and writes C#
 * initializer code for it. A fixed set of system column names decides whether a column is a system
 * column. The primary-key flag comes from the column's name and type rather than from stored
 * state, and the required flag is forced on for that key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Ultima.ClassDescriptors
{
    /// <summary>
    /// Системное поле, которые должно присутствовать в каждой табличной части.
    /// </summary>
    public class TablePartPropertyDescriptor : ScalarPropertyDescriptor
    {
        /// <summary>
        /// Набор системных полей.
        /// </summary>
        private static readonly HashSet<string> systemProperties = new HashSet<string> { "ID", "DocumentID", "TablePartEntryID", "Checked", "TransactionDate", "DocumentDeleted", "Deleted" };

        /// <summary>
        /// Набор системных полей.
        /// </summary>
        public static HashSet<string> SystemProperties
        {
            // Returns a new copy so that callers cannot alter the shared set.
            get { return new HashSet<string>(systemProperties); }
        }

        public override bool IsRequired
        {
            // A primary key counts as required even when the base flag is false.
            get { return IsPrimaryKey || base.IsRequired; }
            set { base.IsRequired = value; }
        }

        public override bool IsPrimaryKey
        {
            // Both conditions are needed: an "ID" column of any type other than Long is not a key.
            get { return Name == "ID" && Type == PropertyTypes.Long; }
            // Assignments are discarded because the value always comes from Name and Type.
            set { }
        }

        /// <summary>
        /// Выводит это поле в гриде или нет.
        /// </summary>
        public bool IsVisible { get; set; }

        public override bool IsSystemProperty
        {
            // Matching uses the set's default case-sensitive comparer, so "id" is not a system
            // column.
            get { return systemProperties.Contains(Name); }
            set { }
        }

        public override void GenerateInitializerCode(CodeGenerationHelper gen)
        {
            // IsRequired is read through the overridden getter, so a primary key is written as
            // required. IsPrimaryKey and IsSystemProperty are not written because Name and Type
            // rebuild them.
            gen
                .AppendLine("new TablePartPropertyDescriptor")
                .AppendLine("{{")
                .Indent()
                .AppendLine("ID = {0},", ID)
                .AppendLine("Name = {0},", gen.WrapString(Name))
                .AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, Name))
                .AppendLine("Type = PropertyTypes.{0},", Type.GetMemberName())
                .AppendLine("ColumnName = {0},", gen.WrapString(ColumnName))
                .AppendLine("DefaultValue = {0},", gen.WrapString(DefaultValue))
                .AppendLine("Comments = {0},", gen.WrapString(Comments))
                .AppendLine("StringSize = {0},", StringSize)
                .AppendLine("IsRequired = {0},", gen.WrapBool(IsRequired))
                .AppendLine("IsVisible = {0},", gen.WrapBool(IsVisible))
                .Dedent()
                .AppendLine("}},");
        }
    }
}
