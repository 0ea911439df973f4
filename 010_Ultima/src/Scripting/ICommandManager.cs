using System;
using System.Collections.Generic;
using Ultima.Metadata;

namespace Ultima.Scripting
{
    /// <summary>
    /// Shared base for the command managers; each manager adds its own lookup and execution
    /// methods.
    /// </summary>
    public interface ICommandManager
    {
        /// <summary>
        /// Возвращает перечень команд досупных для текущего клиентского сеанса с указанием кем эта команда была предоставлена 
        /// </summary>
        IEnumerable<Tuple<ICommandInfo, string>> GetCommands();

        /// <summary>
        /// Возвращает команду по идентификатору записи команды
        /// </summary>
        ICommandInfo GetCommand(long commandId);
    }
}
