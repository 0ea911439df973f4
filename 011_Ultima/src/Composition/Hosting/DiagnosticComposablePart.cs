/*
 * A composable part that only declares imports: it exports nothing, returns null for any requested
 * export and ignores whatever exports the container sets. Adding it to a composition makes the
 * container resolve the given import definitions while no real object receives them.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;
using System.Linq;

namespace Ultima.Composition.Hosting
{
    public class DiagnosticComposablePart : ComposablePart
    {
        private IEnumerable<ImportDefinition> importDefinitions;

        public DiagnosticComposablePart(IEnumerable<ImportDefinition> imports)
        {
            // The sequence is kept as given, so ImportDefinitions returns exactly what was passed,
            // including null.
            this.importDefinitions = imports;
        }

        public override IEnumerable<ExportDefinition> ExportDefinitions
        {
            get { return Enumerable.Empty<ExportDefinition>(); }
        }

        public override object GetExportedValue(ExportDefinition definition)
        {
            return null;
        }

        public override IEnumerable<ImportDefinition> ImportDefinitions
        {
            get { return importDefinitions; }
        }

        public override void SetImport(ImportDefinition definition, IEnumerable<Export> exports)
        {
        }
    }
}
