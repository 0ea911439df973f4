using System.Collections.Generic;
using Ultima.Client.Actions;

namespace Ultima.Scripting
{
    /// <summary>
    /// Command script run against one dictionary record; results reach the client only through
    /// clientActions.
    /// </summary>
    public interface IDictionaryCommand
    {
        /// <summary>
        /// Executes command with specified context record
        /// </summary>
        void Execute(long recordId, IDictionary<string, object> parameters, IList<ClientAction> clientActions);
    }
}
