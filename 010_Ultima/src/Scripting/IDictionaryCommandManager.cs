using System.Collections.Generic;

using Ultima.Client.Actions;
using Ultima.Collections;
using Ultima.Metadata;

namespace Ultima.Scripting
{
	/// <summary>
	/// Dictionary commands run on a single record, unlike the list variant that takes an array.
	/// </summary>
	public interface IDictionaryCommandManager : ICommandManager
	{
		/// <summary>
		/// Returns all available dictionary commands for specified dictionary
		/// </summary>
		DictionaryCommand[] GetDictionaryCommands(long dictionaryId);
		ObjectHotkey[] GetCommandsScriptHotkeys(long dictionaryId);
		/// <summary>
		/// Runs command id on recordId and returns the client actions the command collected.
		/// </summary>
		IEnumerable<ClientAction> ExecuteCommand(long id, long recordId, IDictionary<string, object> parameters);
	}
}
