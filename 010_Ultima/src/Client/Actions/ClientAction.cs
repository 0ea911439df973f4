using System;

namespace Ultima.Client.Actions
{
    /// <summary>
    /// Something a server-side command asks the client to do after it ran, such as showing a
    /// message. Actions travel to the client serialized.
    /// </summary>
    [Serializable]
    public abstract class ClientAction
    {
        /// <summary>
        /// Caption of the action as the client shows it.
        /// </summary>
        public abstract string Caption { get; }
    }
}
