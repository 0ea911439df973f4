using System.Collections.Generic;
using Ultima.Client.Actions;
using Ultima.Collections;
using Ultima.Metadata;

namespace Ultima.Scripting
{
    /// <summary>
    /// Keyed by document type, unlike single-document commands, which use the subtype.
    /// </summary>
    public interface IDocumentListCommandManager : ICommandManager
    {
        /// <summary>
        /// Returns all available document list commands for specified document type
        /// </summary>
        DocumentListCommand[] GetDocumentListCommands(long docTypeId);
        ObjectHotkey[] GetCommandsScriptHotkeys(long docTypeId);
        /// <summary>
        /// Runs command id on the given documents and returns the collected client actions.
        /// </summary>
        IEnumerable<ClientAction> ExecuteCommand(long id, long[] documents, IDictionary<string, object> parameters);
    }
}
