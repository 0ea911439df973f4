/*
 * Plain serializable records that describe a composable part: its type identity, its exports, its
 * imports and its metadata, and each export and import carries its own metadata. Metadata is kept
 * as a list of name/value items rather than a dictionary, and ToDictionary rebuilds the dictionary
 * form when it is needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;
using System.Linq;

namespace Ultima.Composition.CatalogRecords
{
    /// <summary>
    /// Cached description of a composable part, enough to offer its exports and imports without
    /// loading the part's assembly.
    /// </summary>
    [Serializable]
    public class PartRecord
    {
        public string PartTypeIdentity { get; set; }
        /// <summary>
        /// The lists start empty rather than null, so a newly constructed record can be filled
        /// without a null check.
        /// </summary>
        public List<ExportRecord> Exports { get; set; } = new List<ExportRecord>();
        public List<ImportRecord> Imports { get; set; } = new List<ImportRecord>();
        public MetadataRecord Metadata { get; set; } = new MetadataRecord();
    }

    [Serializable]
    public class ExportRecord
    {
        public string ContractName { get; set; }
        public MetadataRecord Metadata { get; set; } = new MetadataRecord();
    }

    [Serializable]
    public class ImportRecord
    {
        public string ContractName { get; set; }
        public string RequiredTypeIdentity { get; set; }
        /// <summary>
        /// Each item's value is the required Type of the metadata entry.
        /// </summary>
        public MetadataRecord RequiredMetadata { get; set; } = new MetadataRecord();
        public ImportCardinality Cardinality { get; set; }
        public bool IsRecomposable { get; set; }
        public bool IsPrerequisite { get; set; }
        public CreationPolicy RequiredCreationPolicy { get; set; }
        public MetadataRecord Metadata { get; set; } = new MetadataRecord();
    }

    [Serializable]
    public class MetadataRecord : List<MetadataItemRecord>
    {
        public IDictionary<string, object> ToDictionary()
        {
            // Because this call passes two lambdas, it binds to Enumerable.ToDictionary and not to
            // this method. That call throws on a duplicate or null Name, so every item of one
            // record needs a distinct, non-null name.
            return this.ToDictionary(item => item.Name, item => item.Value);
        }
    }

    [Serializable]
    public class MetadataItemRecord
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
