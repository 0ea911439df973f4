/*
 * Contract for a user command run with named parameters and a client action list.
 */
using System.Collections.Generic;

using Ultima.Client.Actions;

namespace Ultima.Scripting
{
	public interface IUserCommand
	{
		void Execute(IDictionary<string, object> parameters, IList<ClientAction> clientActions);
	}
}
