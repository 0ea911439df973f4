/*
 * Reads everything left in a BinaryReader into a new byte array, copying 4096-byte chunks into a
 * memory stream until Read returns 0.
 */
using System.IO;
using System.Linq;

namespace Ultima.IO
{
    public static class BinaryReaderExtensions
    {
        public static byte[] ReadAllBytes(this BinaryReader reader)
        {
            const int bufferSize = 4096;
            using (var ms = new MemoryStream())
            {
                byte[] buffer = new byte[bufferSize];
                int count;
                // Read may return fewer bytes than asked for, so only count bytes are written on
                // each pass.
                while ((count = reader.Read(buffer, 0, buffer.Length)) != 0)
                {
                    ms.Write(buffer, 0, count);
                }

                return ms.ToArray();
            }
        }
    }
}
