using System.Collections.Generic;
using Ultima.Client.Actions;

namespace Ultima.Scripting
{
    /// <summary>
    /// Command script run against several dictionary records at once, passed as an array of record
    /// ids.
    /// </summary>
    public interface IDictionaryListCommand
    {
        /// <summary>
        /// Executes command with specified context records
        /// </summary>
        void Execute(long[] records, IDictionary<string, object> parameters, IList<ClientAction> clientActions);
    }
}
