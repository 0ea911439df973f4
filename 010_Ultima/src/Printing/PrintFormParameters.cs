using System;
using System.Collections.Generic;

namespace Ultima.Printing
{
    /// <summary>
    /// Parameters handed to a print form; stored serialized in PrintTaskQueue.
    /// </summary>
    [Serializable]
    public class PrintFormParameters
    {
        public PrintFormParameters()
        {
            Parameters = new Dictionary<string, object>();
        }

        public IDictionary<string, object> Parameters { get; private set; }
    }
}

namespace Ultima.Printing.Exports
{
    /// <summary>
    /// File format of an exported print form.
    /// </summary>
    public enum ExportFormat
    {
        Pdf,
        Excel,
        Word,
        Html
    }
}
