/*
 * Lets a type write itself to and read itself from binary streams, with a serialization context
 * passed to each call.
 */
using System.IO;

namespace Ultima.Serialization
{
	public interface IUltimaSerializable
	{
		void Serialize(BinaryWriter writer, UltimaSerializationContext context);
		void Deserialize(BinaryReader reader, UltimaSerializationContext context);
	}
}
