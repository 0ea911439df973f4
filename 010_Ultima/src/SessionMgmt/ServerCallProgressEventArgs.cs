using System;
using Zyan.Communication.Delegates;
using System.Security.Cryptography;


namespace Ultima.SessionMgmt
{
    /// <summary>
    /// Аргументы события прогресса выполнения серверного вызова.
    /// </summary>
    [Serializable]
    public class ServerCallProgressEventArgs : SessionEventArgs
    {
        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public ServerCallProgressEventArgs()
        {
        }

        #endregion

        #region Публичные свойства

        /// <summary>
        /// Получает или устанавливает текст события прогресса выполнения серверного вызова.
        /// </summary>
        public string Text
        {
            // May be null, since the default constructor leaves it unset. [Serializable] lets
            // instances cross the remoting boundary.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор группы серверных вызовов
        /// </summary>
        public Guid ServerCallGroupID
        {
            // Guid.Empty unless set, because the default constructor assigns nothing.
            get;
            set;
        }

        #endregion
    }
}
