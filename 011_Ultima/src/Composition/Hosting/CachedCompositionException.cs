using System;
using System.Runtime.Serialization;

namespace Ultima.Composition.Hosting
{
    /// <summary>
    /// Raised when a cached part no longer matches the parts of the live catalog.
    /// </summary>
    [Serializable]
    public class CachedCompositionException : Exception
    {
        public CachedCompositionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected CachedCompositionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
