/*
 * Collects dictionary records, link table records, documents, dictionary tables and link tables in
 * five separate lists. Each Add overload appends to the list that matches its argument's type and
 * returns the same instance, so calls can be chained.
 */
using System.Collections.Generic;

namespace Ultima
{
    [System.Serializable]
    public class RecordSet
    {
        /// <summary>
        /// Callers can still change the lists directly; only reassigning the properties is limited
        /// to this class.
        /// </summary>
        public List<IDictionaryRecord> DictionaryRecords { get; private set; }
        public List<ILinkTableRecord> LinkRecords { get; private set; }
        public List<IDocument> Documents { get; private set; }
        public List<IDictionaryTable> DictionariesTables { get; private set; }
        public List<ILinkTable> LinkTables { get; private set; }

        /// <summary>
        /// Creating every list here means each one starts empty rather than null.
        /// </summary>
        public RecordSet()
        {
            DictionaryRecords = new List<IDictionaryRecord>();
            LinkRecords = new List<ILinkTableRecord>();
            Documents = new List<IDocument>();
            DictionariesTables = new List<IDictionaryTable>();
            LinkTables = new List<ILinkTable>();
        }

        /// <summary>
        /// Appends without checking for null or duplicates, so a record added twice appears twice.
        /// </summary>
        public RecordSet Add(IDictionaryRecord record)
        {
            DictionaryRecords.Add(record);
            return this;
        }

        public RecordSet Add(ILinkTableRecord record)
        {
            LinkRecords.Add(record);
            return this;
        }

        public RecordSet Add(IDocument document)
        {
            Documents.Add(document);
            return this;
        }

        public RecordSet Add(IDictionaryTable table)
        {
            DictionariesTables.Add(table);
            return this;
        }

        public RecordSet Add(ILinkTable table)
        {
            LinkTables.Add(table);
            return this;
        }
    }
}
