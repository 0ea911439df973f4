/*
 * Reports progress through a sequence of files, either as a position within a count or as an
 * exception that ended the work.
 */
using System;

namespace Ultima
{
    public class FileUpdateProgressEventArgs : EventArgs
    {
        public FileUpdateProgressEventArgs(int index, int count, string fileName, string categoryName = null)
        {
            Index = index;
            Count = count;
            FileName = fileName;
            CategoryName = categoryName;
        }

        public FileUpdateProgressEventArgs(Exception ex, string fileName, string categoryName = null)
        {
            Exception = ex;
            FileName = fileName;
            CategoryName = categoryName;
        }

        public int Index { get; private set; }
        public int Count { get; private set; }
        /// <summary>
        /// True at the last zero-based position, e.g. Index 4 with Count 5, or once a non-null
        /// exception was given; the exception constructor leaves Index and Count at 0.
        /// </summary>
        public bool Finished { get { return Index == Count - 1 || Exception != null; } }
        public string FileName { get; private set; }
        public string CategoryName { get; private set; }
        public Exception Exception { get; private set; }
    }
}
