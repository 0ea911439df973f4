using System;

namespace Ultima.History
{
    /// <summary>
    /// One logged change of a column value.
    /// </summary>
    [Serializable]
    public class LogChange
    {
    }

    /// <summary>
    /// A database table as the history settings list it.
    /// </summary>
    [Serializable]
    public class DbTableInfo
    {
    }
}
