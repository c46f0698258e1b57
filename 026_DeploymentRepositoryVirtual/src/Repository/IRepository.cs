using Deployment.Storage;

namespace Deployment.Repository;

/// <summary>
/// A repository of artifacts, each named by key and version. A download asked for with the entity
/// tag the caller already holds comes back null when nothing has changed.
/// </summary>
public interface IRepository<TKey, TVersion> : IAsyncDisposable
{
    string Name { get; }

    bool IsPublic { get; }

    /// <summary>
    /// True once this repository and every repository it draws on can serve.
    /// </summary>
    bool IsInitialized { get; }

    IArtifactHandler<TKey, TVersion> ArtifactHandler { get; }

    IObservable<TKey> EnumerateKeys();

    IObservable<ArtifactId<TKey, TVersion>> EnumerateVersions(TKey key);

    Task<RepositoryMetadataDownload> GetMetadataAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false);

    Task<RepositoryContentDownload> GetContentAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false);

    Task<RepositoryBrowseDataDownload> GetBrowseDataAsync(string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false);

    IEnumerable<IStorage> GetAssociatedStorages();

    IEnumerable<IRepository<TKey, TVersion>> GetAssociatedRepositories();
}
