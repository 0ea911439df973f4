using System;

namespace Ultima.Printing
{
    /// <summary>
    /// Parameters handed to a print form; stored serialized in PrintTaskQueue.
    /// </summary>
    [Serializable]
    public class PrintFormParameters
    {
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
