/*
 * Writes LicenseInfo objects, singly or as a list, as XML carrying an RSA enveloped signature, and
 * reads them back only after that signature verifies. Saving serializes into a memory buffer,
 * reloads it as an XmlDocument with whitespace preserved, signs the whole document and appends the
 * Signature element to the root. Loading buffers the input, requires exactly one Signature
 * element, checks it against the supplied CSP key blob or the embedded one, and then deserializes
 * the same buffer. Single licenses and lists share this path and differ only in the serialized
 * type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Serialization;
using Ultima.Exceptions;
using Ultima.Licensing;

namespace Ultima.Licensing
{
    public class LicenseInfoManager
    {
        /// <summary>
        /// CSP-format public key blob used by LoadLicenseData whenever no key is passed.
        /// </summary>
        private static readonly byte[] UltimaPublicKey =
            Convert.FromBase64String(@"BgIAAAAkAABSU0Ex
			AAgAAAEAAQCX67NM9znBugZshaijKAkHNS5dQXAGdESFrxNcrw5xgalfnralijql4ldL3i6ZZM9MVZM/dMteLk5f
			lks4aUfupghk7hR+tXUhZfBqBV3F3mFBWaJeucbhnwdlwJXofzCwRv3uXLZNjRudYiSQk11jlHwNyGAIYkwvxASa
			PwSlyDE/A4yLhDJrzR6zZNQivteDZv6FBwON/1cu4epcjkP0IoXhPxIurksk35zZV3SH+8oE2RJJOiWu2BV6VbFT
			5GW2mOFJxvogJwpfE2PG+Q5Cp43+2Owf7kLo8O335DR93amNxl6yO3IP+BzRGEgDoo3l4PJFG/4WY6ehhYqVdjmp");


        /// <summary>
        /// privateKey must be a CSP blob that includes the private key, since SignXml imports it
        /// with ImportCspBlob.
        /// </summary>
        public static void SaveLicense(LicenseInfo licenseInfo, Stream outputStream, byte[] privateKey)
        {
            SaveLicenseData(licenseInfo, outputStream, privateKey);
        }

        public static void SaveLicense(LicenseInfo licenseInfo, string fileName, byte[] privateKey)
        {
            // File.Create overwrites any existing file, and the using block closes it even when
            // signing throws.
            using (var outFile = File.Create(fileName))
            {
                SaveLicenseData(licenseInfo, outFile, privateKey);
            }
        }

        public static void SaveLicenses(IEnumerable<LicenseInfo> licenseInfos, Stream outputStream, byte[] privateKey)
        {
            // ToList makes the serialized type List<LicenseInfo>, the same type LoadLicenses
            // deserializes.
            SaveLicenseData(licenseInfos.ToList(), outputStream, privateKey);
        }

        public static void SaveLicenses(IEnumerable<LicenseInfo> licenseInfos, string fileName, byte[] privateKey)
        {
            using (var outFile = File.Create(fileName))
            {
                SaveLicenseData(licenseInfos.ToList(), outFile, privateKey);
            }
        }

        public static LicenseInfo LoadLicense(Stream inputStream, byte[] publicKey = null)
        {
            return LoadLicenseData<LicenseInfo>(inputStream, publicKey);
        }

        public static LicenseInfo LoadLicense(string fileName, byte[] publicKey = null)
        {
            using (var inputFile = File.OpenRead(fileName))
            {
                return LoadLicense(inputFile, publicKey);
            }
        }

        public static IEnumerable<LicenseInfo> LoadLicenses(Stream inputStream, byte[] publicKey = null)
        {
            return LoadLicenseData<List<LicenseInfo>>(inputStream, publicKey);
        }

        public static IEnumerable<LicenseInfo> LoadLicenses(string fileName, byte[] publicKey = null)
        {
            using (var inputFile = File.OpenRead(fileName))
            {
                // The list is fully built before the file closes, because deserialization reads
                // the whole buffer at once.
                return LoadLicenses(inputFile, publicKey);
            }
        }

        public static bool IsValid(string fileName, byte[] publicKey = null)
        {
            // A missing file is reported as invalid instead of throwing.
            if (!File.Exists(fileName))
                return false;

            using (var inputFile = File.OpenRead(fileName))
            {
                return IsValid(inputFile, publicKey);
            }
        }

        public static bool IsValid(Stream stream, byte[] publicKey = null)
        {
            // the publicKey is ignored
            try
            {
                var license = LoadLicense(stream, null);

                // DateTime.MinValue means no expiry; otherwise a license is valid up to and
                // including its expiration day, e.g. one expiring on the 10th passes on the 10th
                // and fails on the 11th.
                return license.ExpirationDate == DateTime.MinValue || license.ExpirationDate >= DateTime.Today;
            }
            catch
            {
                // Any failure here, whether an unreadable stream, a bad signature or XML that will
                // not deserialize, gives false instead of an exception.
                return false;
            }
        }

        private static void SaveLicenseData<T>(T licenseInfo, Stream outputStream, byte[] privateKey)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

            using (MemoryStream memStream = new MemoryStream())
            {
                xmlSerializer.Serialize(memStream, licenseInfo);

                // Rewinds so the document loads the XML just written from its start.
                memStream.Position = 0;

                XmlDocument xmlDoc = new XmlDocument();
                // Whitespace is kept so the signed content matches what is saved; LoadLicenseData
                // preserves it as well, and the digests only match when both sides agree.
                xmlDoc.PreserveWhitespace = true;
                xmlDoc.Load(memStream);

                // The signature is added to the loaded document before it is saved, so the output
                // carries it.
                SignXml(xmlDoc, privateKey);

                xmlDoc.Save(outputStream);
            }
        }

        private static T LoadLicenseData<T>(Stream inputStream, byte[] publicKey = null)
        {
            if (publicKey == null)
                publicKey = UltimaPublicKey;

            using (MemoryStream memStream = new MemoryStream())
            {
                // Buffering lets the same bytes be parsed twice: once as a document for the
                // signature check and once by the serializer.
                inputStream.CopyTo(memStream);

                memStream.Position = 0;

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external resources referenced by the file are not fetched
                // while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.PreserveWhitespace = true;
                xmlDoc.Load(memStream);

                // Throws before deserialization when the signature is missing, repeated or
                // invalid, so unsigned content never reaches the serializer.
                ValidateXml(xmlDoc, publicKey);

                try
                {
                    memStream.Position = 0;

                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                    return (T)xmlSerializer.Deserialize(memStream);
                }
                catch (Exception ex)
                {
                    // Deserialization errors are wrapped, with the original exception kept in
                    // UltimaInnerException.
                    throw new UltimaException(
                        Ultima.Properties.Strings.LicenseInfoManager.CannotLoadXmlData,
                        ex);
                }
            }
        }

        private static void ValidateXml(XmlDocument xmlDoc, byte[] publicKey)
        {
            // Matches elements with the qualified name Signature anywhere in the document; only a
            // count of exactly one is accepted.
            var signatureList = xmlDoc.GetElementsByTagName("Signature");

            if (signatureList.Count < 1)
            {
                throw new UltimaException(
                     Ultima.Properties.Strings.LicenseInfoManager.SignatureNotFound);
            }
            else if (signatureList.Count > 1)
            {
                throw new UltimaException(
                     Ultima.Properties.Strings.LicenseInfoManager.TooManySignaturesFound);
            }

            RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
            // A blob that is not a valid CSP key throws CryptographicException, which passes out
            // of LoadLicense unwrapped.
            rsaProvider.ImportCspBlob(publicKey);

            var signatureElement = (XmlElement)signatureList[0];

            SignedXml signedXml = new SignedXml(xmlDoc);
            signedXml.LoadXml(signatureElement);

            // CheckSignature recomputes the reference digest over the document without the
            // Signature element and verifies the signature value with the RSA key.
            if (!signedXml.CheckSignature(rsaProvider))
            {
                throw new UltimaException(
                     Ultima.Properties.Strings.LicenseInfoManager.SignatureIsNotValid);
            }
        }

        private static void SignXml(XmlDocument xmlDoc, byte[] privateKey)
        {
            RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
            rsaProvider.ImportCspBlob(privateKey);

            SignedXml signedXml = new SignedXml(xmlDoc);
            signedXml.SigningKey = rsaProvider;

            // An empty URI references the whole document, and the enveloped transform drops the
            // Signature element before digesting, so appending it afterward leaves the digest
            // valid.
            Reference reference = new Reference(string.Empty);
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);

            signedXml.ComputeSignature();

            XmlElement xmlDigitalSignature = signedXml.GetXml();
            // ImportNode brings the signature element into xmlDoc so it can be appended under the
            // root.
            xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(xmlDigitalSignature, true));
        }
    }
}
