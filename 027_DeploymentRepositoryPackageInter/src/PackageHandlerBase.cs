using Deployment.Common;
using Deployment.Repository.Metadata;
using Deployment.Repository.Package.Metadata;
using Deployment.Repository.Versioning;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.IO.Abstractions;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;
using CODESYS.AuthZipArchive;

namespace Deployment.Repository.Package.Internal
{
  /// <summary>
  /// base class for all package handlers.
  /// </summary>
  internal abstract class PackageHandlerBase<TDownload>
  {
    /// <summary>
    /// The environment.
    /// </summary>
    protected readonly IEnvironment _environment;

    /// <summary>
    /// The certificate info
    /// </summary>
    public abstract CertificateInfo GetCertificateInfo(TDownload download);

    /// <summary>
    /// Unzips the specified download.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    protected abstract ZipArchive Unzip(TDownload download);

    /// <summary>
    /// Creates a new <see cref="RepositoryException"/> with the specified parameters.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="innerException">The inner exception.</param>
    /// <returns></returns>
    protected abstract Exception CreateRepositoryException(string message, Exception innerException);

    /// <summary>
    /// Initializes a new instance of the <see cref="PackageHandlerBase{ TDownload}"/> class.
    /// </summary>
    protected PackageHandlerBase(IEnvironment environment)
    {
      _environment = environment ?? throw new ArgumentNullException(nameof(environment)); ;
    }


    /// <summary>
    /// Gets the package manifest.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    public PackageManifest GetPackageManifest(TDownload download)
    {
      // Every public reader opens its own archive and disposes it before returning, so repeated
      // calls unzip the download again each time.
      using (var archive = Unzip(download))
        return GetPackageManifest(archive);
    }

    /// <summary>
    /// Gets the package manifest XML.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    public XDocument GetPackageManifestXml(TDownload download)
    {
      using (var archive = Unzip(download))
      using (var packageManifestStream = GetPackageManifestEntry(archive).Open())
        return XDocument.Load(packageManifestStream);
    }

    /// <summary>
    /// Gets the HTML.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    public LocalizedStreamTable GetHtml(TDownload download)
    {
      // The returned table reads its entries later and closes the archive, so it stays open here.
      var archive = Unzip(download);
      return ConstructLocalizedStreamFromLocalizedPath(archive, GetPackageManifest(archive).HtmlPath);
    }

    /// <summary>
    /// Gets the license agreement.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    public LocalizedStreamTable GetLicenseAgreement(TDownload download)
    {
      var archive = Unzip(download);
      return ConstructLocalizedStreamFromLocalizedPath(archive, GetPackageManifest(archive).LicenseAgreementPath);
    }

    /// <summary>
    /// Gets the icon.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    /// <exception cref="InvalidDataException">The package defines an icon, but it could not be found.</exception>
    public byte[] GetIcon(TDownload download)
    {
      using (var archive = Unzip(download))
      {
        var manifest = GetPackageManifest(archive);
        // No icon path yields an empty array rather than null. A declared path with no matching
        // entry throws.
        if (manifest.IconPath == null)
          return Array.Empty<byte>();
        var iconEntry = archive.SafeGetEntry(manifest.IconPath)
          ?? throw CreateRepositoryException("The package defines an icon, but it could not be found.", null);
        // The icon is staged through a temporary stream with a 1 MiB limit and then copied out as
        // a byte array.
        using (var temporaryStream = new TemporaryStream(_environment.FileSystem, 1048576, true))
        {
          using (var entryStream = iconEntry.Open())
          {
            entryStream.CopyTo(temporaryStream);
            return temporaryStream.ToArray();
          }
        }
      }
    }

    /// <summary>
    /// Gets the read me.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    public LocalizedStreamTable GetReadMe(TDownload download)
    {
      var archive = Unzip(download);
      return ConstructLocalizedStreamFromLocalizedPath(archive, GetPackageManifest(archive).ReadMePath);
    }

    /// <summary>
    /// Gets a value indicating whether this instance is 64 bit compatible.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    public bool Is64BitCompatible(TDownload download)
    {
      using (var archive = Unzip(download))
      {
        var manifest = GetPackageManifest(archive);
        return Is64BitCompatible(archive, manifest);
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is uninstallation prohibited.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    public bool IsUninstallationProhibited(TDownload download)
    {
      using (var archive = Unzip(download))
      {
        // The entry acts only as a marker; its contents are never read.
        return archive.SafeGetEntry("ProhibitUninstallation") != null;
      }
    }

    /// <summary>
    /// Gets the release notes.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    public Stream GetReleaseNotes(TDownload download)
    {
      // The release notes are copied into a new in-memory zip, so the returned stream stays valid
      // after the source archive is disposed.
      using (var archive = Unzip(download))
      {
        return PackReleaseNotesToZip(archive);
      }
    }

    /// <summary>
    /// Fills the browse data.
    /// </summary>
    /// <param name="browseData">The browse data.</param>
    /// <param name="download">The download.</param>
    public void FillBrowseData(PackageBrowseData browseData, TDownload download)
    {
      using (var archive = Unzip(download))
      {
        // Only browse data loads profile streams from the minimum profile dependencies.
        var manifest = GetPackageManifest(archive, true);
        browseData.Name = manifest.Name;
        browseData.Description = manifest.Description;
        browseData.Vendor = manifest.Vendor;
        browseData.Copyright = manifest.Copyright;
        browseData.RequiredInstallerVersion = manifest.RequiredInstallerVersion;
        browseData.References = manifest.References;
        browseData.Components = manifest.Components;
        browseData.SetVersion(manifest.Version);
        browseData.Is64BitCompatible = Is64BitCompatible(archive, manifest);
        browseData.Tags = GetTags(archive);
        browseData.LanguageModelVersion = GetLanguageModelVersion(archive);
      }
    }

    private Stream PackReleaseNotesToZip(ZipArchive archive)
    {
      // Matches entries whose full path starts with "Release Notes", ignoring case, including any
      // files inside such a folder.
      var entries = archive.Entries.Where(entry => entry.FullName.StartsWith("Release Notes", StringComparison.InvariantCultureIgnoreCase)).ToList();
      if (entries.Any())
      {
        var memoryStream = new MemoryStream();
        // leaveOpen is true so the memory stream survives disposal of the archive. Disposing the
        // archive writes the zip directory, which must happen before the stream is rewound.
        using (var zipArchive = new ZipArchive(memoryStream, ZipArchiveMode.Update, true))
        {
          foreach (var entry in entries)
          {
            using (var entryStream = zipArchive.CreateEntry(entry.FullName).Open())
            using (var sourceStream = entry.Open())
              sourceStream.CopyTo(entryStream);
          }
        }

        memoryStream.Position = 0;
        return memoryStream;
      }

      // Null, not an empty stream, means the package has no release notes.
      return null;
    }

    /// <summary>
    /// Determines whether the specified download has third party licenses.
    /// </summary>
    /// <param name="download">The download.</param>
    public bool HasThirdPartyLicenses(TDownload download)
    {
      using (var archive = Unzip(download))
      {
        var manifest = GetPackageManifest(archive);
        // With Name "Foo" and Version 1.2.3 this looks for "License/Foo 1.2.3.zip"; a missing name
        // leaves an empty part before the space.
        return archive.SafeGetEntry($@"License/{manifest.Name?.Neutral} {manifest.Version}.zip") != null;
      }
    }

    /// <summary>
    /// Gets the third party licenses.
    /// </summary>
    /// <param name="download">The download.</param>
    public LocalizedStreamTable GetThirdPartyLicenses(TDownload download)
    {
      var archive = Unzip(download);
      var manifest = GetPackageManifest(archive);
      return ConstructLocalizedStreamFromLocalizablePath(archive, $@"License/{manifest.Name?.Neutral} {manifest.Version}.zip");
    }

    /// <summary>
    /// Gets the tags.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    public ICollection<string> GetTags(TDownload download)
    {
      using (var archive = Unzip(download))
      {
        return GetTags(archive);
      }
    }

    private ICollection<string> GetTags(ZipArchive archive)
    {
      var tagEntry = archive.SafeGetEntry("Tags");

      // Null means the package has no Tags entry, which differs from an empty tag set.
      if (tagEntry == null)
        return null;

      using (var entryStream = tagEntry.Open())
        return PackageTags.GetAllValidTags(entryStream);
    }

    /// <summary>
    /// Gets the language model version.
    /// </summary>
    /// <param name="download">The download.</param>
    /// <returns></returns>
    public SemanticVersion GetLanguageModelVersion(TDownload download)
    {
      using (var archive = Unzip(download))
      {
        return GetLanguageModelVersion(archive);
      }
    }

    private SemanticVersion GetLanguageModelVersion(ZipArchive archive)
    {
      var entry = archive.SafeGetEntry("LanguageModelVersion");
      if (entry == null)
        return null;

      using (var entryStream = entry.Open())
        return PackageLanguageModelVersion.GetLanguageModelVersion(entryStream);
    }

    /// <summary>
    /// The manifest stream is closed before profiles are loaded, since profile loading opens other
    /// entries.
    /// </summary>
    private PackageManifest GetPackageManifest(ZipArchive archive, bool loadProfiles = false)
    {
      PackageManifest manifest;
      using (var packageManifestStream = GetPackageManifestEntry(archive).Open())
      {
        var parser = new PackageManifestParser(packageManifestStream);
        manifest = parser.Parse();
      }
      if (loadProfiles)
        TryLoadProfiles(archive, manifest);
      return manifest;
    }

    private ZipArchiveEntry GetPackageManifestEntry(ZipArchive archive)
    {
      var packageManifestEntry = archive.SafeGetEntry("package.manifest");
      if (packageManifestEntry == null)
        throw CreateRepositoryException("Package.manifest could not be found.", null);
      return packageManifestEntry;
    }

    private bool Is64BitCompatible(ZipArchive archive, PackageManifest manifest)
    {
      if (archive.SafeGetEntry("64BitCompatible") == null)
      {
        // Without the marker entry, a package counts as 64-bit compatible only if no component
        // contains a PlugIn item.
        return manifest.Components.All(comp => comp.Items.OfType<PlugIn>().Any() == false);
      }
      return true;
    }

    private LocalizedStreamTable ConstructLocalizedStreamFromLocalizedPath(ZipArchive archive,
      LocalizedStringTable paths)
    {
      // The table takes the archive over; without a table it is closed here.
      if (paths == null)
      {
        archive.Dispose();
        return null;
      }
      return new LocalizedStreamTable(archive, paths, _environment.FileSystem);
    }

    private LocalizedStreamTable ConstructLocalizedStreamFromLocalizablePath(ZipArchive archive, string genericFilePath)
    {
      var pathApi = _environment.FileSystem.Path;
      var localizedPaths = new Dictionary<CultureInfo, string>();

      var genericFile = archive.SafeGetEntry(genericFilePath);
      if (genericFile != null)
      {

        // The generic file is stored under the invariant culture as the fallback.
        localizedPaths[CultureInfo.InvariantCulture] = genericFile.FullName;
        // For "License/X 1.0.zip" the prefix is "License/X 1.0_", so "License/X 1.0_de.zip" is
        // stored under culture "de".
        var localizedFilePrefix = pathApi.ChangeExtension(genericFile.FullName, null) + "_";
        var extension = pathApi.GetExtension(genericFile.FullName);
        foreach (var e in archive.Entries.Where(e => e.FullName.StartsWith(localizedFilePrefix) && e.FullName.EndsWith(extension)))
        {
          try
          {
            // The text up to the first dot after the prefix is taken as the culture name. Names
            // .NET rejects are skipped.
            var cultureInfo = new CultureInfo(e.FullName.Substring(localizedFilePrefix.Length).Split('.').First());
            localizedPaths[cultureInfo] = e.FullName;
          }
          catch (CultureNotFoundException)
          {
            // Do nothing
          }
        }

        // Always true here, since the invariant entry was added above.
        if (localizedPaths.Count > 0)
          return ConstructLocalizedStreamFromLocalizedPath(archive, new LocalizedStringTable(localizedPaths));
      }

      archive.Dispose();
      return null;
    }

    private void TryLoadProfiles(ZipArchive archive, PackageManifest manifest)
    {
      foreach (var minimumProfileDependency in manifest.Components.SelectMany(c => c.Dependencies).OfType<MinimumProfileDependency>())
      {
        var profileEntry = archive.SafeGetEntry(minimumProfileDependency.Path);
        if (profileEntry != null)
        {
          using var profileStream = profileEntry.Open();
          // Each profile is copied into its own memory stream, so it stays usable after the
          // archive is disposed.
          var memoryStream = new ChunkedMemoryStream();
          profileStream.CopyTo(memoryStream);
          memoryStream.Position = 0;
          minimumProfileDependency.Profile = memoryStream;
        }
      }
    }

    public void ValidateDownload(TDownload download)
    {
      try
      {
        // Unzipping alone serves as the check. Every failure, including a missing or corrupt
        // package, is wrapped in a download exception.
        Unzip(download).Dispose();
      }
      catch (Exception e)
      {
        throw new RepositoryDownloadException($"Download of {typeof(TDownload)} failed", e);
      }
    }
  }
}
