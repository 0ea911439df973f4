/*
 * Defines an access-denied exception that carries a dictionary id and an access operation id. It
 * builds its message from both ids and keeps them across serialization: GetObjectData writes the
 * ids, and the protected constructor reads them back under the same keys.
 */
using System;
using System.Runtime.Serialization;

namespace Ultima.Exceptions
{
    [Serializable]
    public class DictionaryFgaException : UltimaException
    {
        public long DictionaryID { get; private set; }
        public long AccessOperationID { get; private set; }

        /// <summary>
        /// These three constructors leave DictionaryID and AccessOperationID at zero.
        /// </summary>
        public DictionaryFgaException()
            : base() { }
        public DictionaryFgaException(string message)
            : base(message) { }
        public DictionaryFgaException(string message, Exception innerException)
            : base(message, innerException) { }
        /// <summary>
        /// Ids 5 and 7 give the message "Access denied. Dictionary id: 5, operation id: 7".
        /// </summary>
        public DictionaryFgaException(long dictionaryId, long accessOperationId, Exception innerException = null)
            : this(String.Format("Access denied. Dictionary id: {0}, operation id: {1}",
                dictionaryId, accessOperationId), innerException)
        {
            DictionaryID = dictionaryId;
            AccessOperationID = accessOperationId;
        }
        /// <summary>
        /// The keys read here must match the ones GetObjectData writes, or deserialization fails.
        /// </summary>
        protected DictionaryFgaException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            DictionaryID = info.GetInt64("DictionaryID");
            AccessOperationID = info.GetInt64("AccessOperationID");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("DictionaryID", DictionaryID);
            info.AddValue("AccessOperationID", AccessOperationID);
        }
    }
}
