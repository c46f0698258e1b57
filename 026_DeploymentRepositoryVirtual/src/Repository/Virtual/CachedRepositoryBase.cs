using System.Configuration;
using System.Text;
using Deployment.Common;
using Deployment.Storage;

namespace Deployment.Repository.Virtual;

/// <summary>
/// Keeps each content downloaded from the source in a cache storage, with its entity tag, laid
/// out as the proxy lays out its storage. The source is asked with the cached entity tag, so the
/// content travels from the source only when it has changed.
/// </summary>
public abstract class CachedRepositoryBase<TKey, TVersion> : DelegatingRepositoryBase<TKey, TVersion>
{
    private readonly IStorage _cacheStorage;
    /// <summary>
    /// Built on the first download and kept for later ones.
    /// </summary>
    private ProxyRepositoryMapping<TKey, TVersion> _mapping;

    protected CachedRepositoryBase(CachedRepositoryConfiguration<TKey, TVersion> configuration, IEnvironment environment)
        : base(configuration, configuration?.SourceRepository, environment)
    {
        // Both the storage name and its definition are checked here, so a bad configuration fails
        // at construction and not at the first download.
        if (configuration.CacheStorage is null) throw new ConfigurationErrorsException("CacheStorage is missing.");
        if (configuration.Storages is null || !configuration.Storages.TryGetValue(configuration.CacheStorage, out _cacheStorage))
            throw new ConfigurationErrorsException($"Storage '{configuration.CacheStorage}' is undefined.");
    }

    public override async Task<RepositoryContentDownload> GetContentAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
    {
        _mapping ??= new ProxyRepositoryMapping<TKey, TVersion>(_cacheStorage, ArtifactHandler, false);
        var contentPath = _mapping.GetContentPath(key, version);
        var eTagPath = _mapping.GetETagPath(key, version);
        try
        {
            // The cached tag is sent only when both content and tag are stored. Otherwise null is
            // sent and the source returns the full content.
            var cachedETag = await _cacheStorage.ExistsObjectAsync(contentPath, cancellationToken) && await _cacheStorage.ExistsObjectAsync(eTagPath, cancellationToken)
                ? await ProxyRepositoryBase<TKey, TVersion, ArtifactBrowseData<TKey, TVersion>>.GetStringOrThrowAsync(_cacheStorage, eTagPath, cancellationToken)
                : null;
            // A null result means the cached copy is still current. Any other result replaces the
            // content first and then the tag.
            using (var fresh = await Source.GetContentAsync(key, version, cachedETag, progress, cancellationToken))
            {
                if (fresh is not null)
                {
                    using (var stream = fresh.OpenStream())
                        await _cacheStorage.CreateObjectAsync(contentPath, stream, cancellationToken);
                    // A missing entity tag is stored as empty text, so the tag object exists next
                    // time.
                    await _cacheStorage.CreateObjectAsync(eTagPath, new MemoryStream(Encoding.UTF8.GetBytes(fresh.ETag ?? "")), cancellationToken);
                    cachedETag = fresh.ETag;
                }
            }
            // The caller's copy matches the cache, so no content is returned. A null caller tag
            // never matches.
            if (etag is not null && etag == cachedETag)
                return null;
            // Content is always served from the cache storage, also right after it was fetched
            // from the source.
            return await GetDownloadFromStreamOrUriAsync(contentPath, cachedETag, new ConstructionInfo<RepositoryContentDownload>
            {
                DownloadFromStreamCtor = RepositoryContentDownload.CreateFromStreamAsync,
                DownloadFromUriCtor = RepositoryContentDownload.CreateFromUri,
                AllowRedirection = allowRedirection
            }, new AsyncContext(progress, cancellationToken), _cacheStorage);
        }
        catch (Exception exception)
        {
            // Every failure, storage or source, reaches the caller as a repository exception.
            throw RepositoryException.Wrap(exception);
        }
    }

    /// <summary>
    /// Unlike the base, this reports the cache storage.
    /// </summary>
    public override IEnumerable<IStorage> GetAssociatedStorages()
    {
        yield return _cacheStorage;
    }
}
