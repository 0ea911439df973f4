/*
 * Signs licences with a key pair made for the tests. LoadLicense must accept them with the
 * matching public key, and must refuse a copy with no signature, one with two signatures, and one
 * with edited content.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Ultima.Exceptions;
using Ultima.Licensing;
using Xunit;

namespace Ultima.Tests
{
	/// <summary>
	/// The built-in public key has no private key here, so no licence can pass IsValid; signed
	/// round trips use the test's own key pair through LoadLicense.
	/// </summary>
	public class LicenseTests
	{
		/// <summary>
		/// A 1024-bit RSA pair shared by every test: the private blob signs, and the public blob
		/// verifies.
		/// </summary>
		private static readonly RSACryptoServiceProvider testKey = new RSACryptoServiceProvider(1024);

		/// <summary>
		/// Saves and signs the licence into memory and returns the bytes, which the refusal test
		/// reads back as UTF-8 XML.
		/// </summary>
		private static byte[] Signed(LicenseInfo license)
		{
			using (var stream = new MemoryStream())
			{
				LicenseInfoManager.SaveLicense(license, stream, testKey.ExportCspBlob(true));
				return stream.ToArray();
			}
		}

		[Fact]
		public void SignedLicenceRoundTripsWithItsOwnKey()
		{
			var data = Signed(new LicenseInfo { ExpirationDate = new DateTime(2030, 1, 31) });
			var license = LicenseInfoManager.LoadLicense(new MemoryStream(data), testKey.ExportCspBlob(false));
			Assert.Equal(new DateTime(2030, 1, 31), license.ExpirationDate);
		}

		[Fact]
		public void IsValidChecksTheBuiltInKeyOnly()
		{
			var data = Signed(new LicenseInfo());
			Assert.False(LicenseInfoManager.IsValid(new MemoryStream(data), testKey.ExportCspBlob(false)));
			// A licence file that does not exist gives false rather than an exception.
			Assert.False(LicenseInfoManager.IsValid(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic")));
		}

		[Fact]
		public void UnsignedTamperedAndDoublySignedLicencesAreRefused()
		{
			var publicKey = testKey.ExportCspBlob(false);
			var signed = Encoding.UTF8.GetString(Signed(new LicenseInfo { ExpirationDate = new DateTime(2030, 1, 31) }));

			// PreserveWhitespace keeps the text exactly as signed, so each copy differs only by
			// the intended change.
			var unsigned = new XmlDocument { PreserveWhitespace = true };
			unsigned.LoadXml(signed);
			var signature = unsigned.GetElementsByTagName("Signature")[0];
			signature.ParentNode.RemoveChild(signature);
			var twice = new XmlDocument { PreserveWhitespace = true };
			twice.LoadXml(signed);
			// Imports the removed Signature element into an untouched copy, so that copy carries
			// two signatures.
			twice.DocumentElement.AppendChild(twice.ImportNode(signature, true));
			// Changing the expiration text leaves the signature in place, but it no longer matches
			// the content.
			var tampered = signed.Replace("2030-01-31", "2099-01-31");

			foreach (var xml in new[] { unsigned.OuterXml, twice.OuterXml, tampered })
			{
				// Each form must throw from LoadLicense and also fail IsValid against the built-in
				// key.
				Assert.Throws<UltimaException>(() => LicenseInfoManager.LoadLicense(new MemoryStream(Encoding.UTF8.GetBytes(xml)), publicKey));
				Assert.False(LicenseInfoManager.IsValid(new MemoryStream(Encoding.UTF8.GetBytes(xml))));
			}
		}
	}
}
