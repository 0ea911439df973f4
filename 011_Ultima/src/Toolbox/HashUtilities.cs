using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ultima.Toolbox
{
	/// <summary>
	/// Content hashes: the same input always gives the same result on every machine.
	/// </summary>
	public static class HashUtilities
	{
		/// <summary>
		/// Gives a Guid derived from the text, so a name always maps to the same Guid.
		/// </summary>
		public static Guid ComputeGuidHash(string value)
		{
			using (var md5 = MD5.Create())
			{
				return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty)));
			}
		}

		/// <summary>
		/// Gives the SHA-256 hash of the data as upper-case hex digits.
		/// </summary>
		public static string ComputeHash(byte[] data)
		{
			using (var sha = SHA256.Create())
			{
				return ToHex(sha.ComputeHash(data));
			}
		}

		public static string ComputeFileHash(string fileName)
		{
			using (var sha = SHA256.Create())
			using (var stream = File.OpenRead(fileName))
			{
				return ToHex(sha.ComputeHash(stream));
			}
		}

		private static string ToHex(byte[] hash)
		{
			return BitConverter.ToString(hash).Replace("-", string.Empty);
		}
	}
}
