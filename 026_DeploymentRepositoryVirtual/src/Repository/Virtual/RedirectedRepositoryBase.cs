using Deployment.Common;

namespace Deployment.Repository.Virtual;

/// <summary>
/// Lists the source's artifacts and hands out the addresses the source serves them at, wherever
/// the source has them, instead of passing their content through.
/// </summary>
public abstract class RedirectedRepositoryBase<TKey, TVersion> : DelegatingRepositoryBase<TKey, TVersion>
{
    protected RedirectedRepositoryBase(RedirectedRepositoryConfiguration<TKey, TVersion> configuration, IEnvironment environment)
        : base(configuration, configuration?.SourceRepository, environment)
    {
    }

    public override Task<RepositoryMetadataDownload> GetMetadataAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false) =>
        Source.GetMetadataAsync(key, version, etag, progress, cancellationToken, true);

    public override Task<RepositoryContentDownload> GetContentAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false) =>
        Source.GetContentAsync(key, version, etag, progress, cancellationToken, true);
}
