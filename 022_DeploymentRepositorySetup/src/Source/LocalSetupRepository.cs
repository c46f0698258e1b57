using System.IO.Compression;
using Deployment.Common;
using Deployment.Repository.Source;

namespace Deployment.Repository.Setup.Source;

/// <summary>
/// The setups of one storage, known by their names or their setup manifests. The metadata of a
/// ".setup.zip" is the archive itself, whose "LicenseAgreement_&lt;culture&gt;" entries are the
/// licence; other setups have an empty metadata archive.
/// </summary>
public class LocalSetupRepository : LocalRepositoryBase<SetupKey, SetupVersion>, ISetupRepository
{
    private SetupIdParser _parser;

    public LocalSetupRepository(LocalRepositoryConfiguration<SetupKey, SetupVersion> configuration, IEnvironment environment) : base(configuration, environment)
    {
    }

    public override IArtifactHandler<SetupKey, SetupVersion> ArtifactHandler => SetupHandler.Bare;

    protected override ArtifactId<SetupKey, SetupVersion> ParseStorageKey(string storageKey) =>
        (_parser ??= new SetupIdParser(Storage, Environment.FileSystem)).Parse(storageKey);

    protected override async Task<Stream> OpenMetadataAsync(string storageKey, CancellationToken cancellationToken)
    {
        if (storageKey.EndsWith(".setup.zip"))
            return await base.OpenMetadataAsync(storageKey, cancellationToken);
        var emptyArchive = new MemoryStream();
        new ZipArchive(emptyArchive, ZipArchiveMode.Create, true).Dispose();
        emptyArchive.Position = 0;
        return emptyArchive;
    }
}
