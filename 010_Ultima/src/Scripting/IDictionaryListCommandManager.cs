/*
 * Declares the manager for commands run on a list of dictionary records. It extends
 * ICommandManager with per-dictionary command lookup, hotkeys, a caption lookup by script id, and
 * execution.
 */
using System.Collections.Generic;
using Ultima.Client.Actions;
using Ultima.Collections;
using Ultima.Metadata;

namespace Ultima.Scripting
{
    public interface IDictionaryListCommandManager : ICommandManager
    {
        /// <summary>
        /// Returns all available dictionary list commands for specified dictionary
        /// </summary>
        DictionaryListCommand[] GetDictionaryListCommands(long dictionaryId);
        ObjectHotkey[] GetCommandsScriptHotkeys(long dictionaryId);
        string GetDictionaryCaption(long scriptId);
        /// <summary>
        /// Takes the same record array and parameters as IDictionaryListCommand.Execute, but
        /// returns the client actions rather than taking a list to fill.
        /// </summary>
        IEnumerable<ClientAction> ExecuteCommand(long id, long[] records, IDictionary<string, object> parameters);
    }
}
