using System;


namespace Ultima.ClassDescriptors;

/// <summary>
/// Describes a specialized kind of TABLE PART descriptors. 
/// </summary>
/// <remarks>This particular descriptor describes table parts which belong to a specific document, which is stored in <see cref="TablePartDescriptor.TableDescriptor"/>.</remarks>
public class DocumentTablePartDescriptor : ListPropertyDescriptor, IListPropertyDescriptor
{
    /// <summary>
    /// Returns null when ClassDescriptor is unset or is not a TablePartDescriptor; callers must
    /// check before use.
    /// </summary>
    public TablePartDescriptor TablePartDescriptor
    {
        get
        {
            return ClassDescriptor as TablePartDescriptor;
        }
    }

    /// <summary>
    /// Type of <see cref="IListPropertyDescriptor.ClassDescriptor"/> property.
    /// </summary>
    /// <value>The type of <see cref="ListPropertyDescriptor.ClassDescriptor"/> property.</value>
    
    
    public override string ListPropertyType
    {
        // Wraps the descriptor's Type in the generic list type, so a Type of "OrderLine" yields
        // "TablePart<OrderLine>".
        get { return "TablePart<" + Type + ">"; }
    }

    /// <summary>
    /// Parameters of the property in the class, which is not appended by the name of the property.
    /// </summary>
    /// <value>The list property parameters.</value>
    
    
    public override string ListPropertyParameters
    {
        // Parameters are always derived from ID, so the setter discards any assigned value; an ID
        // of 42 yields "42".
        get { return ID.ToString(); }
        set { }
    }

    
    
    /// <summary>
    /// Emits a collection-initializer entry ending in "}}," so it can sit among sibling entries in
    /// a generated list. Doubled braces are escapes for the format-style AppendLine.
    /// </summary>
    public override void GenerateInitializerCode(CodeGenerationHelper gen)
    {
        // A missing class descriptor is written as a literal null lambda result rather than
        // throwing, so partially configured descriptors still generate code.
        var getClassDescriptorExpression = ClassDescriptor == null ? "null" : ClassDescriptor.Name + ".StaticClassDescriptor";
        gen
            .AppendLine("new DocumentTablePartDescriptor")
            .AppendLine("{{")
            .Indent()
            .AppendLine("ID = {0},", ID)
            .AppendLine("Name = {0},", gen.WrapString(Name))
            .AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, Name))
            .AppendLine("Type = {0},", gen.WrapString(Type))
            .AppendLine("OtherKey = {0},", gen.WrapString(OtherKey))
            .AppendLine("Comments = {0},", gen.WrapString(Comments))
            .AppendLine("GetClassDescriptor = () => {0},", getClassDescriptorExpression)
            .Dedent()
            .AppendLine("}},");
    }
}
