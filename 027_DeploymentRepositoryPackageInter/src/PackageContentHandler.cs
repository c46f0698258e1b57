/*
 * Opens a content download as a zip archive and pulls out the first entry whose file name ends in
 * ".package", copying it into a temporary stream that is rewound and returned with the entry name.
 * The base class's Unzip reads that inner package as a zip of its own, and GetCertificateInfo
 * passes it to the certificate extractor. Damaged zip data is reported as a
 * RepositoryContentException through CreateRepositoryException.
 */
using Deployment.Common;
using System;
using System.Linq;
using System.IO.Compression;
using Deployment.Repository.Package.Content;
using Deployment.Repository.Package.Metadata;
using System.IO;

namespace Deployment.Repository.Package.Internal
{
  /// <summary>
  /// Handles package content downloads.
  /// </summary>
  internal class PackageContentHandler : PackageHandlerBase<RepositoryContentDownload>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PackageContentHandler"/> class.
    /// </summary>
    /// <param name="environment">The environment.</param>
    public PackageContentHandler(IEnvironment environment) : base(environment)
    {
    }

    #region Package content download only

    /// <summary>
    /// Opens the package from a content download.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException">download</exception>
    /// <exception cref="Deployment.Repository.Package.RepositoryContentException">Invalid content download archive (no package found).</exception>
    /// <exception cref="Deployment.Repository.Package.RepositoryContentException">Invalid content download archive.</exception>
    public OpenPackageResult OpenPackage(RepositoryContentDownload download)
    {
      if (download == null)
        throw new ArgumentNullException(nameof(download));

      try
      {
        using (var archive = new ZipArchive(download.OpenStream(), ZipArchiveMode.Read))
        {
          // Name is the entry's file name without its folder, so a package anywhere in the archive
          // matches, and only the first match is used.
          var packageEntry = archive.Entries.FirstOrDefault(e => e.Name.EndsWith(".package"));
          if (packageEntry == null)
            throw CreateRepositoryException("Invalid content download archive (no package found).", null);

          // The entry is copied out because its stream belongs to the outer archive, which is
          // disposed when this block ends.
          var temporaryStream = new TemporaryStream(_environment.FileSystem, 1048576, true);
          using (var entryStream = packageEntry.Open())
            entryStream.CopyTo(temporaryStream);
          // Rewinding lets readers of the result start at the first byte instead of at the end of
          // the copy.
          temporaryStream.Position = 0;
          return new OpenPackageResult(temporaryStream, packageEntry.Name);
        }
      }
      catch (InvalidDataException e)
      {
        // Only zip format errors are wrapped here; the "no package found" exception is not an
        // InvalidDataException and passes through as thrown.
        throw CreateRepositoryException("Invalid content download archive.", e);
      }
    }

    public override CertificateInfo GetCertificateInfo(RepositoryContentDownload download)
    {
      using (var package = OpenPackage(download))
        return CertificateExtractor.ExtractCertificate(package.Stream);
    }
    #endregion

    protected override ZipArchive Unzip(RepositoryContentDownload download)
    {
      // With leaveOpen false, disposing the returned archive also closes the package stream.
      return new ZipArchive(OpenPackage(download).Stream, ZipArchiveMode.Read, false);
    }

    protected override Exception CreateRepositoryException(string message, Exception innerException)
    {
      return new RepositoryContentException(message, innerException);
    }
  }
}
