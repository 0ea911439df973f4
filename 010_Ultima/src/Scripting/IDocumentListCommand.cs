using System.Collections.Generic;
using Ultima.Client.Actions;

namespace Ultima.Scripting
{
    /// <summary>
    /// Command script run against several documents, given as an array of document ids.
    /// </summary>
    public interface IDocumentListCommand
    {
        /// <summary>
        /// Executes command with specified context records
        /// </summary>
        void Execute(long[] documents, IDictionary<string, object> parameters, IList<ClientAction> clientActions);
    }
}
