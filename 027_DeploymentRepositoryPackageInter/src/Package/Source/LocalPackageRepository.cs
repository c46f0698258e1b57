using System.IO.Compression;
using CODESYS.AuthZipArchive;
using Deployment.Common;
using Deployment.Repository.Package.Metadata;
using Deployment.Repository.Source;
using Deployment.Repository.Versioning;
using Deployment.Storage;

namespace Deployment.Repository.Package.Source;

/// <summary>
/// The packages ("*.package" objects) of one storage. A package's metadata is the package file;
/// its content download is an archive that holds the package file.
/// </summary>
public class LocalPackageRepository : LocalRepositoryBase<PackageKey, SemanticVersion>, IPackageRepository
{
    private PackageHandler _packageHandler;

    public LocalPackageRepository(LocalRepositoryConfiguration<PackageKey, SemanticVersion> configuration, IEnvironment environment) : base(configuration, environment)
    {
    }

    public LocalPackageRepository(string name, bool isPublic, IStorage storage, IEnvironment environment) : base(name, isPublic, storage, environment)
    {
    }

    public PackageHandler PackageHandler => _packageHandler ??= new PackageHandler(Environment);

    public override IArtifactHandler<PackageKey, SemanticVersion> ArtifactHandler => PackageHandler;

    protected override ArtifactId<PackageKey, SemanticVersion> ParseStorageKey(string storageKey)
    {
        // Keys without the .package suffix (compared case-insensitively) return null without their
        // object being read.
        if (!storageKey.EndsWith(".package", StringComparison.OrdinalIgnoreCase))
            return null;
        // The key and version come from the manifest inside the archive, not from the storage
        // key's name. The object is read synchronously here.
        using var content = Storage.GetObjectContentAsync(storageKey).GetAwaiter().GetResult();
        using var archive = new ZipArchive(content.Stream, ZipArchiveMode.Read);
        // A .package object without package.manifest is rejected as bad content rather than
        // skipped.
        var manifestEntry = archive.SafeGetEntry("package.manifest")
            ?? throw new RepositoryContentException($"{storageKey}: package.manifest could not be found.");
        using var manifestStream = manifestEntry.Open();
        var manifest = new PackageManifestParser(manifestStream).Parse();
        return new ArtifactId<PackageKey, SemanticVersion>(manifest.Key, manifest.Version);
    }

    protected override async Task<RepositoryContentDownload> OpenContentAsync(string storageKey, string etag, bool allowRedirection, AsyncContext ctx)
    {
        using var content = await Storage.GetObjectContentAsync(storageKey, ctx.CancellationToken);
        // Disposed when this method returns, after CreateFromStreamAsync has completed.
        using var archiveStream = new TemporaryStream(Environment.FileSystem);
        // leaveOpen is true, so closing the archive writes it out completely but leaves the
        // temporary stream usable. The archive must be closed before the stream is rewound and
        // handed on.
        using (var archive = new ZipArchive(archiveStream, ZipArchiveMode.Create, true))
        using (var entryStream = archive.CreateEntry(storageKey.Split('/').Last()).Open())
            await content.Stream.CopyToAsync(entryStream);
        // Rewound so the download reads the archive from its start.
        archiveStream.Position = 0;
        return await RepositoryContentDownload.CreateFromStreamAsync(archiveStream, etag, ctx);
    }

    protected override async Task<ArtifactBrowseData<PackageKey, SemanticVersion>> CreateBrowseDataAsync(ArtifactId<PackageKey, SemanticVersion> id, string storageKey, CancellationToken cancellationToken)
    {
        var browseData = new PackageBrowseData(id.Key, id.Version);
        // Opened without an etag or redirection. The download is disposed once the browse data is
        // filled.
        using var download = await OpenContentAsync(storageKey, null, false, new AsyncContext(null, cancellationToken));
        PackageHandler.FillBrowseData(browseData, download);
        return browseData;
    }
}
