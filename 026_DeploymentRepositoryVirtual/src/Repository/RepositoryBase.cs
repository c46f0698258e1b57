using Deployment.Common;
using Deployment.Repository.Internal;
using Deployment.Storage;

namespace Deployment.Repository;

/// <summary>
/// Common ground of all repositories: ownership and disposal of sources, initialization across
/// them, and turning storage objects and browse data into downloads.
/// </summary>
public abstract class RepositoryBase<TKey, TVersion> : IRepository<TKey, TVersion>
{
    private readonly bool _ownsAssociatedRepositories;
    private bool _disposed;

    /// <summary>
    /// A repository built from configuration owns the repositories it draws on and disposes them
    /// with itself; one given its sources by the caller leaves them to the caller.
    /// </summary>
    protected RepositoryBase(IEnvironment environment, bool ownsAssociatedRepositories)
    {
        Environment = environment ?? throw new ArgumentNullException(nameof(environment));
        _ownsAssociatedRepositories = ownsAssociatedRepositories;
    }

    public IEnvironment Environment { get; }

    public abstract IArtifactHandler<TKey, TVersion> ArtifactHandler { get; }

    public abstract string Name { get; }

    public abstract bool IsPublic { get; }

    /// <summary>
    /// True only when this repository and, recursively, every repository it draws on are
    /// initialized; with none associated, its own state alone decides.
    /// </summary>
    public bool IsInitialized => IsInitializedSelf && GetAssociatedRepositories().All(r => r.IsInitialized);

    protected abstract bool IsInitializedSelf { get; }

    public abstract IObservable<TKey> EnumerateKeys();

    public abstract IObservable<ArtifactId<TKey, TVersion>> EnumerateVersions(TKey key);

    public abstract Task<RepositoryMetadataDownload> GetMetadataAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false);

    public abstract Task<RepositoryContentDownload> GetContentAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false);

    public abstract Task<RepositoryBrowseDataDownload> GetBrowseDataAsync(string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false);

    public abstract IEnumerable<IStorage> GetAssociatedStorages();

    public abstract IEnumerable<IRepository<TKey, TVersion>> GetAssociatedRepositories();

    public virtual async ValueTask DisposeAsync()
    {
        // A second call returns at once, so a repository disposed by two owners disposes its
        // sources only once.
        if (_disposed)
            return;
        _disposed = true;
        if (_ownsAssociatedRepositories)
            foreach (var repository in GetAssociatedRepositories())
                await repository.DisposeAsync();
    }

    /// <summary>
    /// Hands out the storage object's address when redirection is allowed and the storage has
    /// one, else a download of its content.
    /// </summary>
    protected async Task<TDownload> GetDownloadFromStreamOrUriAsync<TDownload>(string path, string etag, ConstructionInfo<TDownload> constructionInfo, AsyncContext ctx, IStorage storage)
        where TDownload : RepositoryDownloadBase
    {
        // A redirected download carries only the address; the storage object is never read.
        if (constructionInfo.AllowRedirection && storage.TryGetObjectUri(path, out var uri))
            return constructionInfo.DownloadFromUriCtor(uri, etag);
        // The storage content is disposed when this returns, so the download must not keep the
        // stream it was handed.
        using var content = await storage.GetObjectContentAsync(path, ctx.CancellationToken);
        return await constructionInfo.DownloadFromStreamCtor(content.Stream, etag, ctx);
    }

    protected List<ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, ArtifactBrowseData<TKey, TVersion>>> ExtractBrowseData(RepositoryBrowseDataDownload download)
    {
        // Expects the shape GroupBrowseData writes: a list of entries grouped by key.
        using var stream = download.OpenStream();
        return ArtifactBrowseDataHelper.Deserialize<List<ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, ArtifactBrowseData<TKey, TVersion>>>>(stream, null);
    }

    /// <summary>
    /// Groups browse data by key, in the order the keys first appear.
    /// </summary>
    protected List<ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, TBrowseData>> GroupBrowseData<TBrowseData>(IEnumerable<TBrowseData> items)
        where TBrowseData : ArtifactBrowseData<TKey, TVersion> =>
        items.GroupBy(item => item.Key, new KeyEqualityComparer<TKey, TVersion>(ArtifactHandler))
            .Select(group => new ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, TBrowseData> { Key = group.Key, Collection = group.ToList() })
            .ToList();
}
