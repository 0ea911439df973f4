/*
 * Describes a named dictionary constant holding a 64-bit value and emits C# object-initializer
 * text that rebuilds it, writing ID, Name, Comments and Value through the generation helper.
 */
using System.ComponentModel.Composition;
using System.Xml.Serialization;


namespace Ultima.ClassDescriptors
{
    public class DictionaryConstantDescriptor : BaseDescriptor
    {
        public long Value { get; set; }

        public override void GenerateInitializerCode(CodeGenerationHelper gen)
        {
            gen.AppendLine("new DictionaryConstantDescriptor")
                .AppendLine("{{")
                .Indent()
                .AppendLine("ID = {0},", ID)
                .AppendLine("Name = {0},", gen.WrapString(Name))
                .AppendLine("Comments = {0},", gen.WrapString(Comments))
                .AppendLine("Value = {0},", Value)
                .Dedent()
                .AppendLine("}},");
        }
    }
}
