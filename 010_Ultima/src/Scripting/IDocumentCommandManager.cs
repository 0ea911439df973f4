using System.Collections.Generic;

using Ultima.Client.Actions;
using Ultima.Metadata;

namespace Ultima.Scripting
{
	/// <summary>
	/// Commands here are keyed by document subtype, while document list commands are keyed by
	/// document type.
	/// </summary>
	public interface IDocumentCommandManager : ICommandManager
	{
		/// <summary>
		/// Returns all available document commands for specified document subtype
		/// </summary>
		DocumentCommand[] GetDocumentCommands(long docSubtypeId);
		ObjectHotkey[] GetCommandsScriptHotkeys(long docSubtypeId);
		/// <summary>
		/// Runs command id on one document and returns the client actions it produced.
		/// </summary>
		IEnumerable<ClientAction> ExecuteCommand(long id, long recordId, IDictionary<string, object> parameters);
	}
}
