/*
 * Writes a link table column as a C# object initializer entry ending in a comma, so the parent
 * link table descriptor can place it in its Properties list.
 */
using System;


namespace Ultima.ClassDescriptors;

public class LinkTablePropertyDescriptor : ScalarPropertyDescriptor
{
    
    public override void GenerateInitializerCode(CodeGenerationHelper gen)
    {
        gen
            .AppendLine("new LinkTablePropertyDescriptor")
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
            .AppendLine("IsPrimaryKey = {0},", gen.WrapBool(IsPrimaryKey))
            .Dedent()
            .AppendLine("}},");
    }
}
