using System.Security.Cryptography.X509Certificates;

namespace Deployment.Repository.Package.Metadata;

/// <summary>
/// Who signed a package.
/// </summary>
public sealed class CertificateInfo
{
    /// <summary>
    /// Only values are copied, so this stays readable after the certificate is disposed.
    /// </summary>
    public CertificateInfo(X509Certificate2 certificate)
    {
        Subject = certificate.Subject;
        Issuer = certificate.Issuer;
        Thumbprint = certificate.Thumbprint;
        NotBefore = certificate.NotBefore;
        NotAfter = certificate.NotAfter;
    }

    public string Subject { get; }

    public string Issuer { get; }

    public string Thumbprint { get; }

    /// <summary>
    /// Both dates are as X509Certificate2 gives them, in local time.
    /// </summary>
    public DateTime NotBefore { get; }

    public DateTime NotAfter { get; }
}
