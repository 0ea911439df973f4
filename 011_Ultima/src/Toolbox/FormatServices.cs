using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Ultima.Toolbox
{
	/// <summary>
	/// Turns serializable objects into bytes and back with the binary formatter.
	/// </summary>
	public static class FormatServices
	{
		public static byte[] Serialize(object value)
		{
			using (var stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, value);
				return stream.ToArray();
			}
		}

		public static byte[] ToByteArray<T>(T value)
		{
			return Serialize(value);
		}

		public static T Deserialize<T>(byte[] data)
		{
			using (var stream = new MemoryStream(data))
			{
				return (T)new BinaryFormatter().Deserialize(stream);
			}
		}
	}
}
