using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics;

namespace Ultima.ClassDescriptors;

/// <summary>
/// Allows to locate all metadata descriptors, especially those 
/// located in compiled assemblies.
/// </summary>
[PartCreationPolicy(CreationPolicy.Shared)]
[Export()]
public class MetadataDescriptorLocator
{
    /// <summary>
    /// MEF contract name for metadata descriptor locators.
    /// </summary>
    public const string ContractName = "DescriptorLocator";

    /// <summary>
    /// MEF contract name for all metadata descriptors (<see cref="JournalDescriptor"/>, <see cref="ClassDescriptor"/>, <see cref="DictionaryDescriptor"/>) located in a given assembly.
    /// </summary>
    public const string AllDescriptorsContractName = "AllDescriptors";

    /// <summary>
    /// One lock guards both the recomposable import and lazy evaluation, since MEF may replace
    /// Locators while a lookup runs.
    /// </summary>
    private object lockObject = new object();

    /// <summary>
    /// Each export is a lookup function from ID to descriptor; with AllowRecomposition the set can
    /// change when catalogs change.
    /// </summary>
    [ImportMany(ContractName, AllowRecomposition = true, Source = ImportSource.Local)]
    private IEnumerable<Lazy<Func<long, IBaseDescriptor>>> Locators { get; set; }

    [ImportMany(AllDescriptorsContractName, AllowRecomposition = true, Source = ImportSource.Local)]
    private Lazy<IClassDescriptor>[] ClassDescriptors { get; set; }

    /// <summary>
    /// Gets the <see cref="IClassDescriptor"/> with the specified ID.
    /// </summary>
    /// <param name="id">ID of the descriptor.</param>
    /// <returns>An instance of <see cref="IClassDescriptor"/> if found.</returns>
    /// <remarks>
    /// Method iterates over all instances of <see cref="JournalDescriptor"/>, <see cref="ClassDescriptor"/> and
    /// <see cref="DictionaryDescriptor"/> discovered in MEF catalog.
    /// </remarks>
    
    
    public IBaseDescriptor GetDescriptorByID(long id)
    {
        IEnumerable<Lazy<Func<long, IBaseDescriptor>>> locatorsSnapshot;
        try
        {
            // A snapshot is taken under the lock so iteration is unaffected by later
            // recomposition; any failure is traced and yields null.
            lock (lockObject)
                locatorsSnapshot = Locators.ToArray();
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex, "MetadataDescriptorLocator");
            return null;
        }

        // Locators are tried in import order and the first non-null result wins; a locator that
        // throws is traced and skipped.
        foreach (var descriptorLocator in locatorsSnapshot)
        {
            try
            {
                Func<long, IBaseDescriptor> locator;
                lock (lockObject)
                    locator = descriptorLocator.Value; // lazy function must be locked as well!

                var result = locator(id);
                if (result != null)
                {
                    return result;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "MetadataDescriptorLocator");
            }
        }
        // Null means no locator recognised the ID or all of them failed.
        return null;
    }

    /// <summary>
    /// Gets the class descriptors.
    /// </summary>
    /// <returns>Collection of class descriptors of known.</returns>
    
    
    public IEnumerable<IClassDescriptor> GetClassDescriptors()
    {
        // Deferred query: each enumeration reads the current import and forces every lazy
        // descriptor, without taking the lock.
        return ClassDescriptors.Select(l => l.Value);
    }

}
