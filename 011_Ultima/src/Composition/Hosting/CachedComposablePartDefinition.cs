/*
 * Stands in for a real part definition using a cached PartRecord, so exports, imports and the
 * display name come from the record without loading the inner catalog. Export and import
 * definitions are built from the record on first access and then reused. The inner catalog is
 * opened only when the real definition is needed, which is deferred even past CreatePart.
 * FindPartDefinition then matches the record against the catalog's parts, and AreEqual compares
 * their metadata values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.ReflectionModel;

using Ultima.Composition.CatalogRecords;

namespace Ultima.Composition.Hosting
{
    public class CachedComposablePartDefinition : ComposablePartDefinition
    {
        public CachedComposablePartDefinition(PartRecord partRecord, Lazy<ComposablePartCatalog> innerCatalog)
        {
            PartRecord = partRecord;
            InnerCatalog = innerCatalog;

            InnerExportDefinitions = new Lazy<ExportDefinition[]>(
                () => CreateExportDefinitions());
            InnerImportDefinitions = new Lazy<ImportDefinition[]>(
                () => CreateImportDefinitions());
            // PublicationOnly lets several threads run FindPartDefinition at once and keeps the
            // first result to finish; a thrown exception is not cached, so a later access tries
            // again.
            InnerPartDefinition = new Lazy<ComposablePartDefinition>(
                () => FindPartDefinition(),
                LazyThreadSafetyMode.PublicationOnly);
        }

        private PartRecord PartRecord
        {
            get;
            set;
        }

        private Lazy<ComposablePartCatalog> InnerCatalog
        {
            get;
            set;
        }

        private Lazy<ComposablePartDefinition> InnerPartDefinition
        {
            get;
            set;
        }

        private Lazy<ExportDefinition[]> InnerExportDefinitions
        {
            get;
            set;
        }

        private Lazy<ImportDefinition[]> InnerImportDefinitions
        {
            get;
            set;
        }

        public override ComposablePart CreatePart()
        {
            // Wrapping in another Lazy keeps CreatePart from touching InnerPartDefinition, so the
            // catalog lookup waits until the cached part first reads part.Value.
            Lazy<ComposablePart> part = new Lazy<ComposablePart>(() => InnerPartDefinition.Value.CreatePart());
            return new CachedComposablePart(this, part);
        }

        public override IEnumerable<ExportDefinition> ExportDefinitions
        {
            get
            {
                return InnerExportDefinitions.Value;
            }
        }

        public override IEnumerable<ImportDefinition> ImportDefinitions
        {
            get
            {
                return InnerImportDefinitions.Value;
            }
        }

        private ExportDefinition[] CreateExportDefinitions()
        {
            // Only the contract name and metadata are copied, so these definitions match on
            // contract and metadata alone.
            return PartRecord.Exports.Select(exp =>
                new ExportDefinition(exp.ContractName, exp.Metadata.ToDictionary())).ToArray();
        }

        private ImportDefinition[] CreateImportDefinitions()
        {
            return PartRecord.Imports.Select(imp =>
                new ContractBasedImportDefinition(
                    imp.ContractName,
                    imp.RequiredTypeIdentity,
                    imp.RequiredMetadata.ToDictionary().Select(kv => new KeyValuePair<string, Type>(kv.Key, kv.Value as Type)),
                    imp.Cardinality,
                    imp.IsRecomposable,
                    imp.IsPrerequisite,
                    imp.RequiredCreationPolicy,
                    imp.Metadata.ToDictionary())).ToArray();
        }

        /// <summary>
        /// Null equals only null. Type arrays count as equal when their elements match in order,
        /// and an enum equals an int with the same numeric value, e.g. a boxed enum member with
        /// value 2 equals boxed int 2.
        /// </summary>
        internal static bool AreEqual(object left, object right)
        {
            if (left == null)
            {
                return right == null;
            }
            else
            {
                if (left.Equals(right))
                {
                    return true;
                }
                if (left is Type[] && right is Type[])
                {
                    return (left as Type[]).SequenceEqual(right as Type[]);
                }
                if ((left is Enum && right is int) || (right is Enum && left is int))
                {
                    return (int)left == (int)right;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return PartRecord.PartTypeIdentity + " (cached)";
        }

        private ComposablePartDefinition FindPartDefinition()
        {
            try
            {
                var parts = InnerCatalog.Value.Parts;
                // A part matches only if its type's full name, its export, import and metadata
                // counts, and every recorded metadata value all agree with the record.
                var matchingParts = parts.Where(part =>
                    ReflectionModelServices.GetPartType(part).Value.FullName == PartRecord.PartTypeIdentity &&
                    part.ExportDefinitions.Count() == PartRecord.Exports.Count() &&
                    part.ImportDefinitions.Count() == PartRecord.Imports.Count() &&
                    part.Metadata.Count() == PartRecord.Metadata.Count() &&
                    PartRecord.Metadata.All(md => AreEqual(part.Metadata[md.Name], md.Value)));
                // Single throws on zero or several matches, so an ambiguous or stale record fails
                // here rather than picking a part.
                return matchingParts.Single();
            }
            catch (Exception e)
            {
                throw new CachedCompositionException("Cannot find part definition: " + PartRecord.PartTypeIdentity, e);
            }
        }
    }
}
