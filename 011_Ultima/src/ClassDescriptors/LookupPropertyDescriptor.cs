/*
 * Describes a lookup property and emits C# object-initializer text that rebuilds it, with ID,
 * Name, a localized Caption and Comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Xml.Serialization;

namespace Ultima.ClassDescriptors
{
    public class LookupPropertyDescriptor : BaseDescriptor, ILookupPropertyDescriptor
    {
        public override void GenerateInitializerCode(CodeGenerationHelper gen)
        {
            gen.AppendLine("new LookupPropertyDescriptor")
                .AppendLine("{{")
                .Indent()
                .AppendLine("ID = {0},", ID)
                .AppendLine("Name = {0},", gen.WrapString(Name))
                .AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, "Lookup__" + Name.Replace(".", "__")))
                .AppendLine("Comments = {0},", gen.WrapString(Comments))
                .Dedent()
                .AppendLine("}},");
        }
    }
}
