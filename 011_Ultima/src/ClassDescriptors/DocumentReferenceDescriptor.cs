using System;

namespace Ultima.ClassDescriptors;

/// <summary>
/// Describes a relation to a dictionary from a document. 
/// </summary>
public class DocumentReferenceDescriptor : ReferencePropertyDescriptor, IReferencePropertyDescriptor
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
            // Zero stands for "no dictionary", both when ClassDescriptor is unset and when it is
            // not a DictionaryDescriptor.
            if (ReferencedDictionaryDescriptor == null)
                return 0;
            else
                return ReferencedDictionaryDescriptor.ID;
        }
    }

    #endregion

    
    
    /// <summary>
    /// Emits the initializer of a document reference with ThisKey as the local key column; entries
    /// end with "}}," for placement inside a list initializer.
    /// </summary>
    public override void GenerateInitializerCode(CodeGenerationHelper gen)
    {
        // The generated lambda defers lookup of the referenced descriptor to the target class's
        // StaticClassDescriptor, so initialization order between generated classes does not
        // matter.
        var getClassDescriptorExpression = ClassDescriptor == null ? "null" : ClassDescriptor.Name + ".StaticClassDescriptor";
        gen
            .AppendLine("new DocumentReferenceDescriptor")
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
