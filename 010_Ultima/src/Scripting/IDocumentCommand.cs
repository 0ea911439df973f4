using System.Collections.Generic;

using Ultima.Client.Actions;

namespace Ultima.Scripting
{
	/// <summary>
	/// Command script run against one document; effects for the client are appended to
	/// clientActions.
	/// </summary>
	public interface IDocumentCommand
	{
        /// <summary>
        /// Executes command with specified context record
        /// </summary>
        void Execute(long recordId, IDictionary<string, object> parameters, IList<ClientAction> clientActions);
	}
}
