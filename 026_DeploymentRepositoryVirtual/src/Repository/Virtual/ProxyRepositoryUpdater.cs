using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text;
using Deployment.Repository.Internal;
using Deployment.Storage;
using Newtonsoft.Json;

namespace Deployment.Repository.Virtual;

/// <summary>
/// Brings the proxy storage level with the source repository: each of the source's artifacts is
/// asked for with the entity tag stored beside it and stored again only when it has changed;
/// artifacts the source no longer has are deleted; then the browse data is written anew. One
/// update runs at a time, in the background.
/// </summary>
internal sealed class ProxyRepositoryUpdater<TKey, TVersion, TArtifactBrowseData>
    where TArtifactBrowseData : ArtifactBrowseData<TKey, TVersion>
{
    private readonly IRepository<TKey, TVersion> _sourceRepository;
    private readonly IStorage _proxyStorage;
    private readonly ProxyRepositoryMapping<TKey, TVersion> _mapping;
    private readonly ArtifactIdEqualityComparer<TKey, TVersion> _artifactIdEqualityComparer;
    private readonly KeyEqualityComparer<TKey, TVersion> _keyEqualityComparer;
    private readonly Func<TKey, TVersion, RepositoryMetadataDownload, TArtifactBrowseData> _extractBrowseDataFromRepo;
    private readonly Func<TKey, TVersion, StorageObjectContent, TArtifactBrowseData> _extractBrowseDataFromStorage;
    /// <summary>
    /// Checked between artifacts, so an owner that was disposed ends the update early.
    /// </summary>
    private readonly Func<bool> _isDisposed;
    private readonly JsonConverter[] _jsonConverters;
    private readonly Subject<ProxyRepositoryUpdateResult<TKey, TVersion>> _whenUpdated = new();
    /// <summary>
    /// 1 while an update runs, 0 otherwise.
    /// </summary>
    private int _running;

    public ProxyRepositoryUpdater(IRepository<TKey, TVersion> sourceRepository, IStorage proxyStorage, ProxyRepositoryMapping<TKey, TVersion> mapping,
        ArtifactIdEqualityComparer<TKey, TVersion> artifactIdEqualityComparer, KeyEqualityComparer<TKey, TVersion> keyEqualityComparer,
        Func<TKey, TVersion, RepositoryMetadataDownload, TArtifactBrowseData> extractBrowseDataFromRepo,
        Func<TKey, TVersion, StorageObjectContent, TArtifactBrowseData> extractBrowseDataFromStorage,
        Func<bool> isDisposed, JsonConverter[] jsonConverters)
    {
        _sourceRepository = sourceRepository;
        _proxyStorage = proxyStorage;
        _mapping = mapping;
        _artifactIdEqualityComparer = artifactIdEqualityComparer;
        _keyEqualityComparer = keyEqualityComparer;
        _extractBrowseDataFromRepo = extractBrowseDataFromRepo;
        _extractBrowseDataFromStorage = extractBrowseDataFromStorage;
        _isDisposed = isDisposed;
        _jsonConverters = jsonConverters;
    }

    public IObservable<ProxyRepositoryUpdateResult<TKey, TVersion>> WhenUpdated => _whenUpdated.AsObservable();

    /// <summary>
    /// Starts an update and returns true, or returns false while one is still running.
    /// </summary>
    public Task<bool> TryUpdate(long sequence, CancellationToken cancellationToken)
    {
        // Only the caller that turns 0 into 1 starts an update. Concurrent callers get false.
        if (Interlocked.CompareExchange(ref _running, 1, 0) != 0)
            return Task.FromResult(false);
        // The update is not awaited. Its result arrives through WhenUpdated, and the returned task
        // only says whether one was started.
        Task.Run(async () =>
        {
            var result = await UpdateAsync(sequence, cancellationToken);
            // The flag is cleared before the result is published, so a subscriber may start the
            // next update at once.
            Interlocked.Exchange(ref _running, 0);
            _whenUpdated.OnNext(result);
        });
        return Task.FromResult(true);
    }

    private async Task<ProxyRepositoryUpdateResult<TKey, TVersion>> UpdateAsync(long sequence, CancellationToken cancellationToken)
    {
        // Failures go into the result instead of being thrown, because nobody awaits this task.
        var result = new ProxyRepositoryUpdateResult<TKey, TVersion>(sequence);
        try
        {
            // Artifacts that the source lists twice count once, under the same comparer used for
            // the stored ones.
            var sourceArtifacts = (await _sourceRepository.EnumerateKeys()
                .SelectMany(key => _sourceRepository.EnumerateVersions(key)).ToList())
                .Distinct(_artifactIdEqualityComparer).ToList();
            // Storage objects that map to no artifact are dropped.
            var storedArtifacts = (await _proxyStorage.EnumerateObjects()
                .Select(_mapping.GetArtifactId).Where(id => id is not null).ToList())
                .Distinct(_artifactIdEqualityComparer).ToList();

            var browseData = new List<TArtifactBrowseData>();
            foreach (var artifact in sourceArtifacts)
            {
                // A disposed owner gets a partial result: nothing is deleted and no browse data is
                // written.
                if (_isDisposed())
                    return result;
                // Cancellation passes the per-artifact catch and is recorded by the outer one.
                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    browseData.Add(await UpdateArtifactAsync(artifact, storedArtifacts.Contains(artifact, _artifactIdEqualityComparer), result, cancellationToken));
                }
                catch (Exception exception) when (exception is not OperationCanceledException)
                {
                    // One failing artifact is recorded and left out of the browse data, and the
                    // rest go on. It is still a source artifact, so it is not deleted.
                    result.Exceptions.Add(exception);
                }
            }

            // Deletion comes after every source artifact was handled.
            foreach (var artifact in storedArtifacts.Except(sourceArtifacts, _artifactIdEqualityComparer))
            {
                // Everything under the artifact's prefix goes: metadata, content and tag.
                var prefix = _mapping.GetPrefix(artifact.Key, artifact.Version);
                foreach (var storageKey in await _proxyStorage.EnumerateObjects(prefix).ToList())
                    await _proxyStorage.DeleteObjectAsync(storageKey, cancellationToken);
                result.DeletedArtifacts.Add(artifact);
            }

            // One browse data entry per key, holding all versions of that key.
            var groupedBrowseData = browseData
                .GroupBy(item => item.Key, _keyEqualityComparer)
                .Select(group => new ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, TArtifactBrowseData> { Key = group.Key, Collection = group.ToList() })
                .ToList();
            using var stream = ArtifactBrowseDataHelper.Serialize(groupedBrowseData, _jsonConverters);
            // Written last, so it replaces the previous browse data only after all copies and
            // deletions.
            await _proxyStorage.CreateObjectAsync("__BrowseData", stream, cancellationToken);
        }
        catch (Exception exception)
        {
            result.Exceptions.Add(exception);
        }
        return result;
    }

    /// <summary>
    /// The entity tag is written last, so an artifact whose copy broke off is fetched again.
    /// </summary>
    private async Task<TArtifactBrowseData> UpdateArtifactAsync(ArtifactId<TKey, TVersion> artifact, bool isStored, ProxyRepositoryUpdateResult<TKey, TVersion> result, CancellationToken cancellationToken)
    {
        var (key, version) = (artifact.Key, artifact.Version);
        // Without a stored tag, null is sent and the source returns the full content.
        var storedETag = isStored && await _proxyStorage.ExistsObjectAsync(_mapping.GetETagPath(key, version), cancellationToken)
            ? await ProxyRepositoryBase<TKey, TVersion, TArtifactBrowseData>.GetStringOrThrowAsync(_proxyStorage, _mapping.GetETagPath(key, version), cancellationToken)
            : null;

        using var content = await _sourceRepository.GetContentAsync(key, version, storedETag, null, cancellationToken);
        // The source saw the tag match, so browse data comes from the stored metadata without a
        // download.
        if (content is null)
        {
            result.UnchangedArtifacts.Add(artifact);
            using var storedMetadata = await _proxyStorage.GetObjectContentAsync(_mapping.GetMetadataPath(key, version), cancellationToken);
            return _extractBrowseDataFromStorage(key, version, storedMetadata);
        }

        // Metadata is asked for without a tag, so it always comes in full.
        using var metadata = await _sourceRepository.GetMetadataAsync(key, version, null, null, cancellationToken);
        using (var metadataStream = metadata.OpenStream())
            await _proxyStorage.CreateObjectAsync(_mapping.GetMetadataPath(key, version), metadataStream, cancellationToken);
        using (var contentStream = content.OpenStream())
            await _proxyStorage.CreateObjectAsync(_mapping.GetContentPath(key, version), contentStream, cancellationToken);
        // A missing entity tag is stored as empty text.
        await _proxyStorage.CreateObjectAsync(_mapping.GetETagPath(key, version), new MemoryStream(Encoding.UTF8.GetBytes(content.ETag ?? "")), cancellationToken);

        (isStored ? result.ChangedArtifacts : result.AddedArtifacts).Add(artifact);
        return _extractBrowseDataFromRepo(key, version, metadata);
    }
}
