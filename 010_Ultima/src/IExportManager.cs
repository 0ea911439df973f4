/*
 * Declares exporting print forms to byte arrays in a chosen ExportFormat. One method takes a print
 * form ID with PrintFormParameters. The others render a single dictionary record, a list of
 * dictionary records, a document or a list of documents, each with optional named parameters.
 */
using System;
using System.Collections.Generic;
using Ultima.Printing;
using Ultima.Printing.Exports;

namespace Ultima
{
    public interface IExportManager
    {
        byte[] Export(ExportFormat options, long printFormId, PrintFormParameters parameters);

        byte[] ExportDictionaryRecord(Type dictionaryType, long recordId, long printFormId, ExportFormat options, IDictionary<string, object> parameters = null);

        byte[] ExportDictionaryList(Type dictionaryType, long[] recordList, long printFormId, ExportFormat options, IDictionary<string, object> parameters = null);

        byte[] ExportDocument(long documentId, long printFormId, ExportFormat options, IDictionary<string, object> parameters = null);

        byte[] ExportDocumentList(long[] documentList, long printFormId, ExportFormat options, IDictionary<string, object> parameters = null);
    }
}
