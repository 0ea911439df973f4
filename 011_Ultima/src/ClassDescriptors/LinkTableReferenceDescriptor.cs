using System;

namespace Ultima.ClassDescriptors;

/// <summary>
/// Describes a reference to an external model class (not via interface).
/// </summary>
public class LinkTableReferenceDescriptor : ReferencePropertyDescriptor, IReferencePropertyDescriptor
{
    #region Properties

    /// <summary>
    /// Gets the referenced dictionary descriptor (the same as <see cref="IReferencePropertyDescriptor.ClassDescriptor"/>).
    /// </summary>
    /// <value>The referenced dictionary descriptor.</value>
    
    
    public DictionaryDescriptor ReferencedDictionaryDescriptor
    {
        get { return ClassDescriptor as DictionaryDescriptor; }
    }

    /// <summary>
    /// Gets a value indicating a reference ID of the dictionary.
    /// </summary>
    /// <value>A value indicating a reference ID of the dictionary.</value>
    
    
    public long ReferencedDictionaryID
    {
        get
        {
            // Zero means no dictionary is referenced, including when ClassDescriptor is another
            // descriptor kind.
            if (ReferencedDictionaryDescriptor == null)
                return 0;
            else
                return ReferencedDictionaryDescriptor.ID;
        }
    }

    #endregion

    /// <summary>
    /// Emits the initializer of a link table reference as a list entry ending in "}},".
    /// </summary>
    public override void GenerateInitializerCode(CodeGenerationHelper gen)
    {
        // A null class descriptor produces a lambda returning null instead of failing generation.
        var getClassDescriptorExpression = ClassDescriptor == null ? "null" : ClassDescriptor.Name + ".StaticClassDescriptor";
        gen
            .AppendLine("new LinkTableReferenceDescriptor")
            .AppendLine("{{")
            .Indent()
            .AppendLine("ID = {0},", ID)
            .AppendLine("Name = {0},", gen.WrapString(Name))
            .AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, Name))
            .AppendLine("Type = {0},", gen.WrapString(Type))
            .AppendLine("ThisKey = {0},", gen.WrapString(ThisKey))
            .AppendLine("Comments = {0},", gen.WrapString(Comments))
            .AppendLine("GetClassDescriptor = () => {0},", getClassDescriptorExpression)
            .Dedent()
            .AppendLine("}},");
    }
}
