using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Ultima.Client.UICustomization
{
    /// <summary>
    /// Root of a UI template's customization, stored in UITemplate.Data as bytes.
    /// </summary>
    [Serializable]
    public class RootDescriptor
    {
        public byte[] Serialize()
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, this);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns null when the bytes hold no descriptor.
        /// </summary>
        public static RootDescriptor FromBytes(byte[] data)
        {
            try
            {
                using (var stream = new MemoryStream(data))
                    return new BinaryFormatter().Deserialize(stream) as RootDescriptor;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                return null;
            }
        }
    }
}
