/*
 * Collects named string values and copies them, with the current local time, into the Data
 * dictionary of any exception thrown by a wrapped delegate, then rethrows with "throw;" so the
 * original stack trace is kept. Values come from constructor pairs, Add or the indexer; the
 * dictionary is read only when an exception is caught, so values set before the call are the ones
 * attached.
 */
using System;
using System.Collections.Generic;

namespace Ultima.Exceptions
{
    public class ExceptionDataHelper
    {
        public const string DictionaryType = "Ultima.DictionaryType";
        public const string DictionaryRecordID = "Ultima.RecordID";
        public const string DocumentType = "Ultima.DocumentType";
        public const string DocumentID = "Ultima.DocumentID";
        public const string DocumentList = "Ultima.DocumentList";
        public const string ExceptionDate = "Ultima.ExceptionDate";

        private Dictionary<string, object> dataItems = new Dictionary<string, object>();

        public ExceptionDataHelper(params string[] data)
        {
            if (data != null)
            {
                // Arguments are read as name/value pairs; an odd trailing name gets an empty
                // string, e.g. ("a", "1", "b") stores a = "1" and b = "".
                for (int i = 0; i < data.Length; i += 2)
                {
                    string slotName = data[i];
                    string slotData = string.Empty;
                    if (i + 1 < data.Length) slotData = data[i + 1];
                    this[slotName] = slotData;
                }
            }
        }

        public void Add(string slotName, string data)
        {
            this[slotName] = data;
        }

        public string this[string slotName]
        {
            // Reading a name that was never set throws KeyNotFoundException.
            get { return dataItems[slotName] as string; }
            // Setting overwrites, so a repeated name keeps its last value; a null name throws.
            set { dataItems[slotName] = value; }
        }

        public void Execute(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // The date is written first, so a stored item under the same key as ExceptionDate
                // replaces it; existing Data entries with matching keys are overwritten too.
                ex.Data[ExceptionDate] = DateTime.Now;
                foreach (var kvp in dataItems)
                {
                    ex.Data[kvp.Key] = kvp.Value;
                }
                throw;
            }
        }

        public T Execute<T>(Func<T> func)
        {
            try
            {
                return func();
            }
            catch (Exception ex)
            {
                ex.Data[ExceptionDate] = DateTime.Now;
                foreach (var kvp in dataItems)
                {
                    ex.Data[kvp.Key] = kvp.Value;
                }
                throw;
            }
        }
    }
}
