// Stand-in for the signed-zip library's signature check (namespace as the package reader names
// it). A signed package holds its signer's certificate (DER) as "package.cer" and an RSA SHA-256
// signature of its "package.manifest" as "package.sig".
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CODESYS.AuthZipArchive
{
    public static class ZipSignature
    {
        /// <summary>
        /// The signer's certificate, or null when the archive is not signed. Throws
        /// CryptographicException when the signature does not match the manifest.
        /// </summary>
        public static X509Certificate2 GetSignerCertificate(ZipArchive archive)
        {
            var certificateEntry = archive.SafeGetEntry("package.cer");
            var signatureEntry = archive.SafeGetEntry("package.sig");
            var manifestEntry = archive.SafeGetEntry("package.manifest");
            if (certificateEntry == null || signatureEntry == null || manifestEntry == null)
                return null;
            var certificate = new X509Certificate2(ReadAll(certificateEntry));
            using (var rsa = certificate.GetRSAPublicKey())
                if (rsa == null || !rsa.VerifyData(ReadAll(manifestEntry), ReadAll(signatureEntry), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
                    throw new CryptographicException("The package signature does not match its manifest.");
            return certificate;
        }

        private static byte[] ReadAll(ZipArchiveEntry entry)
        {
            using (var stream = entry.Open())
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
