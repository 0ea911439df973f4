/*
 * Builds the descriptor of a link table record and turns it back into C# initializer source. The
 * typed Properties and References lists live in private fields that their setters refill in place,
 * and the explicit IClassDescriptor members expose them as interface sequences. For looks a
 * descriptor up by CLR type. GenerateInitializerCode writes the descriptor's own fields, then asks
 * each property, reference and lookup property to append its nested entry to the same helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ultima.ClassDescriptors;

/// <summary>
/// Represent Link Table stuff. 
/// </summary>
public class LinkTableDescriptor : ClassDescriptor, IClassDescriptor
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LinkTableDescriptor"/> class.
    /// </summary>
    
    
    public LinkTableDescriptor()
    {
        // Every instance starts with this interface listed, so it is emitted in the
        // ImplementedInterfaces list of the generated code.
        ImplementedInterfaces.Add("ILinkTableRecord");
    }

    #region Properties

    /// <summary>
    /// Scalar properties (<see cref="IClassDescriptor.Properties"/>).
    /// </summary>
    
    
    public System.Collections.Generic.IList<LinkTablePropertyDescriptor> Properties
    {
        get
        {
            return properties;
        }
        set
        {
            // The setter refills the existing list rather than replacing it, so a list obtained
            // earlier from the getter shows the new contents; a null value leaves the list empty.
            properties.Clear();
            if (value != null)
            {
                properties.AddRange(value);
            }
            // Called after every replacement of either list, so the refresh runs on the final
            // contents.
            UpdateDefaultValuesForReferences();
        }
    }

    /// <summary>
    /// References (<see cref="IClassDescriptor.References"/>).
    /// </summary>
    
    
    public System.Collections.Generic.IList<LinkTableReferenceDescriptor> References
    {
        get
        {
            return references;
        }
        set
        {
            references.Clear();
            if (value != null)
            {
                references.AddRange(value);
            }
            // Same refresh as in the Properties setter, because either list can change what it
            // works on.
            UpdateDefaultValuesForReferences();
        }
    }

    /// <summary>
    /// Gets the scalar properties.
    /// </summary>
    /// <value>The scalar properties.</value>
    /// <returns>List of scalar properties.</returns>
    System.Collections.Generic.IEnumerable<IScalarPropertyDescriptor> IClassDescriptor.Properties { get { return Properties; } }

    /// <summary>
    /// Gets the references.
    /// </summary>
    /// <value>The references.</value>
    /// <returns>List of object references.</returns>
    System.Collections.Generic.IEnumerable<IReferencePropertyDescriptor> IClassDescriptor.References
    {
        get { return this.References; }
    }

    #endregion

    public static LinkTableDescriptor For<T>()
    {
        return For(typeof(T));
    }

    public static LinkTableDescriptor For(Type linkTableType)
    {
        // The cast yields null both when no descriptor is found and when the type's descriptor is
        // of another kind; both cases throw here.
        var ltd = ClassDescriptor.For(linkTableType, true) as LinkTableDescriptor;
        if (ltd == null)
            throw new System.InvalidOperationException("Type " + linkTableType.FullName + " doesn't provide LinkTableDescriptor.");

        return ltd;
    }

    public override void GenerateInitializerCode(CodeGenerationHelper gen)
    {

        // Set on the shared helper before any Wrap call below and left set after this method
        // returns.
        gen.ResourceTypeName = Name;


        gen
            .AppendLine("new LinkTableDescriptor")
            .AppendLine("{{")
            .Indent()
            .AppendLine("ID = {0},", ID)
            .AppendLine("Name = {0},", gen.WrapString(Name))
            .AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption, null))
            .AppendLine("Type = {0},", gen.WrapTypeName(Type, Name))
            .AppendLine("ImplementedInterfaces = {0},", gen.WrapList(ImplementedInterfaces))
            .AppendLine("TableName = {0},", gen.WrapString(TableName))
            .AppendLine("MapObjectName = {0},", gen.WrapString(MapObjectName))
            .AppendLine("Comments = {0},", gen.WrapString(Comments))
            .AppendLine("FilterProperties = {0},", gen.WrapList(FilterProperties))
            .AppendLine("DisplayFormat = {0},", gen.WrapString(DisplayFormat))
            .AppendLine("IsKernel = {0},", gen.WrapBool(IsKernel))

            .AppendLine("IconName = {0},", gen.WrapIconName(IconName))
            .AppendLine("LargeIconName = {0},", gen.WrapIconName(LargeIconName))
            .AppendLine("Icon = {0},", gen.WrapIcon(IconName, Name, false))
            .AppendLine("LargeIcon = {0},", gen.WrapIcon(LargeIconName, Name, true));

        // Each collection block is written only when it has items, so an empty list leaves no
        // assignment in the generated initializer.
        if (Properties.Any())
        {
            gen
            .AppendLine("Properties = new List<LinkTablePropertyDescriptor>")
            .AppendLine("{{")
            .Indent()
            .ForEach(Properties, (p) => { p.GenerateInitializerCode(gen); })
            .Dedent()
            .AppendLine("}},");
        }

        if (References.Any())
        {
            gen
            .AppendLine("References = new List<LinkTableReferenceDescriptor>")
            .AppendLine("{{")
            .Indent()
            .ForEach(References, (r) => { r.GenerateInitializerCode(gen); })
            .Dedent()
            .AppendLine("}},");
        }

        if (LookupProperties.Any())
        {
            gen
            .AppendLine("LookupProperties = new List<LookupPropertyDescriptor>")
            .AppendLine("{{")
            .Indent()
            .ForEach(LookupProperties, (l) => { l.GenerateInitializerCode(gen); })
            .Dedent()
            .AppendLine("}},");
        }

        // Closes the top-level initializer with no trailing comma, unlike the nested entries,
        // which end in one.
        gen
            .Dedent()
            .AppendLine("}}");


    }

    #region Fields
    /// <summary>
    /// Created once and never reassigned; the setters only clear and refill them.
    /// </summary>
    private List<LinkTablePropertyDescriptor> properties = new List<LinkTablePropertyDescriptor>();
    private List<LinkTableReferenceDescriptor> references = new List<LinkTableReferenceDescriptor>();
    #endregion
}
