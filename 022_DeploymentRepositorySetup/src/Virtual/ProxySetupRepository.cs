using Deployment.Common;
using Deployment.Repository.Metadata;
using Deployment.Repository.Virtual;
using Deployment.Statistics.Services;
using Deployment.Storage;
using Deployment.UpdateScheduler.Services.UpdateScheduler;

namespace Deployment.Repository.Setup.Virtual;

/// <summary>
/// Setups served from the proxy storage; a setup's browse data is its key and version, named
/// after its key.
/// </summary>
public class ProxySetupRepository : ProxyRepositoryBase<SetupKey, SetupVersion, SetupBrowseData>, ISetupRepository
{
    public ProxySetupRepository(ProxyRepositoryConfiguration<SetupKey, SetupVersion> configuration, IEnvironment environment, IUpdateScheduler updateScheduler, IStatisticsService statisticsService)
        : base(configuration, environment, updateScheduler, statisticsService, "setup")
    {
    }

    public override IArtifactHandler<SetupKey, SetupVersion> ArtifactHandler => SetupHandler.Bare;

    /// <summary>
    /// Neither the metadata download nor the storage content is read: browse data comes from key
    /// and version alone, so both sources give the same result.
    /// </summary>
    protected override SetupBrowseData ExtractBrowseDataFromRepo(SetupKey key, SetupVersion version, RepositoryMetadataDownload download) => CreateBrowseData(key, version);

    protected override SetupBrowseData ExtractBrowseDataFromStorage(SetupKey key, SetupVersion version, StorageObjectContent objectContent) => CreateBrowseData(key, version);

    private static SetupBrowseData CreateBrowseData(SetupKey key, SetupVersion version) =>
        new(key, version) { Name = new LocalizedStringTable(key.ToString()) };
}
