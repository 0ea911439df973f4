using System;

namespace Ultima.History
{
    /// <summary>
    /// One logged change of a column value.
    /// </summary>
    [Serializable]
    public class LogChange
    {
        public long UserID { get; set; }
        public DateTime ChangeDate { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }
    }

    /// <summary>
    /// A database table as the history settings list it.
    /// </summary>
    [Serializable]
    public class DbTableInfo
    {
        public string SchemaName { get; set; }
        public string TableName { get; set; }
    }
}
