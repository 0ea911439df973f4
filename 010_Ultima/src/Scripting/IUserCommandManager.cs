/*
 * Extends ICommandManager with listing user commands, getting available command ids, and running a
 * command by id to obtain client actions.
 */
using System.Collections.Generic;

using Ultima.Client.Actions;
using Ultima.Collections;
using Ultima.Metadata;

namespace Ultima.Scripting
{
	public interface IUserCommandManager : ICommandManager
	{
		IEnumerable<UserCommand> GetUserCommands();
		IDList GetAvailableUserCommands();
		IEnumerable<ClientAction> ExecuteUserCommand(long id, IDictionary<string, object> parameters);
	}
}
