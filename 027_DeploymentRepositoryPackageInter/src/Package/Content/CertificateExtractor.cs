using System.IO.Compression;
using CODESYS.AuthZipArchive;
using Deployment.Repository.Package.Metadata;

namespace Deployment.Repository.Package.Content;

public static class CertificateExtractor
{
    /// <summary>
    /// The certificate of the package's signature, checked against the package; null when the
    /// package is not signed.
    /// </summary>
    public static CertificateInfo ExtractCertificate(Stream packageStream)
    {
        using var archive = new ZipArchive(packageStream, ZipArchiveMode.Read, true);
        var certificate = ZipSignature.GetSignerCertificate(archive);
        return certificate is null ? null : new CertificateInfo(certificate);
    }
}
