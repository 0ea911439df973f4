using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;
using System.Linq;

namespace Ultima.Composition.Hosting
{
    /// <summary>
    /// Offers the cached export and import definitions and creates the real part only when a value
    /// is asked for or an import is set. The cached definitions are in the same order as the real
    /// part's, so they are matched by position.
    /// </summary>
    public class CachedComposablePart : ComposablePart
    {
        private readonly CachedComposablePartDefinition definition;
        private readonly Lazy<ComposablePart> part;

        public CachedComposablePart(CachedComposablePartDefinition definition, Lazy<ComposablePart> part)
        {
            this.definition = definition;
            this.part = part;
        }

        public override IEnumerable<ExportDefinition> ExportDefinitions
        {
            get { return definition.ExportDefinitions; }
        }

        public override IEnumerable<ImportDefinition> ImportDefinitions
        {
            get { return definition.ImportDefinitions; }
        }

        public override IDictionary<string, object> Metadata
        {
            get { return definition.Metadata; }
        }

        public override object GetExportedValue(ExportDefinition exportDefinition)
        {
            var index = ExportDefinitions.ToList().IndexOf(exportDefinition);
            return part.Value.GetExportedValue(part.Value.ExportDefinitions.ElementAt(index));
        }

        public override void SetImport(ImportDefinition importDefinition, IEnumerable<Export> exports)
        {
            var index = ImportDefinitions.ToList().IndexOf(importDefinition);
            part.Value.SetImport(part.Value.ImportDefinitions.ElementAt(index), exports);
        }

        public override void Activate()
        {
            part.Value.Activate();
        }
    }
}
