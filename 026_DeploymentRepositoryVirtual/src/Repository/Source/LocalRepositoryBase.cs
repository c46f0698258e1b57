using System.Configuration;
using System.Reactive.Linq;
using System.Security.Cryptography;
using Deployment.Common;
using Deployment.Repository.Internal;
using Deployment.Storage;

namespace Deployment.Repository.Source;

/// <summary>
/// Serves the artifacts kept as objects of one storage. Each artifact kind says which object
/// names are artifacts and which key and version they hold. The entity tags are the storage's.
/// </summary>
public abstract class LocalRepositoryBase<TKey, TVersion> : RepositoryBase<TKey, TVersion>
{
    /// <summary>
    /// Built from configuration, so it owns its sources; Storage names an entry of the Storages
    /// map.
    /// </summary>
    protected LocalRepositoryBase(LocalRepositoryConfiguration<TKey, TVersion> configuration, IEnvironment environment) : base(environment, true)
    {
        if (configuration is null) throw new ArgumentNullException(nameof(configuration));
        Name = configuration.Name ?? throw new ConfigurationErrorsException("Name is missing.");
        IsPublic = configuration.IsPublic;
        if (configuration.Storage is null) throw new ConfigurationErrorsException("Storage is missing.");
        // Without the builder's storage map the name cannot be resolved and is reported as
        // undefined.
        if (configuration.Storages is null || !configuration.Storages.TryGetValue(configuration.Storage, out var storage))
            throw new ConfigurationErrorsException($"Storage '{configuration.Storage}' is undefined.");
        Storage = storage;
    }

    /// <summary>
    /// Sources given by the caller are not owned and stay the caller's.
    /// </summary>
    protected LocalRepositoryBase(string name, bool isPublic, IStorage storage, IEnvironment environment) : base(environment, false)
    {
        Name = name ?? throw new ArgumentNullException(nameof(name));
        IsPublic = isPublic;
        Storage = storage ?? throw new ArgumentNullException(nameof(storage));
    }

    public override string Name { get; }

    public override bool IsPublic { get; }

    protected IStorage Storage { get; }

    /// <summary>
    /// Holds no state of its own to load.
    /// </summary>
    protected override bool IsInitializedSelf => true;

    /// <summary>
    /// The artifact an object holds, or null when the object is none.
    /// </summary>
    protected abstract ArtifactId<TKey, TVersion> ParseStorageKey(string storageKey);

    /// <summary>
    /// The artifact's metadata; by default the object itself.
    /// </summary>
    protected virtual async Task<Stream> OpenMetadataAsync(string storageKey, CancellationToken cancellationToken) =>
        (await Storage.GetObjectContentAsync(storageKey, cancellationToken)).Stream;

    /// <summary>
    /// The artifact's content; by default the object itself.
    /// </summary>
    protected virtual Task<RepositoryContentDownload> OpenContentAsync(string storageKey, string etag, bool allowRedirection, AsyncContext ctx) =>
        GetDownloadFromStreamOrUriAsync(storageKey, etag, new ConstructionInfo<RepositoryContentDownload>
        {
            DownloadFromStreamCtor = RepositoryContentDownload.CreateFromStreamAsync,
            DownloadFromUriCtor = RepositoryContentDownload.CreateFromUri,
            AllowRedirection = allowRedirection
        }, ctx, Storage);

    /// <summary>
    /// What the browse data lists about one artifact; by default its key and version.
    /// </summary>
    protected virtual Task<ArtifactBrowseData<TKey, TVersion>> CreateBrowseDataAsync(ArtifactId<TKey, TVersion> id, string storageKey, CancellationToken cancellationToken) =>
        Task.FromResult(new ArtifactBrowseData<TKey, TVersion>(id.Key, id.Version));

    /// <summary>
    /// Objects whose names parse to no artifact are left out.
    /// </summary>
    private IObservable<(string StorageKey, ArtifactId<TKey, TVersion> Id)> EnumerateArtifacts() =>
        Storage.EnumerateObjects()
            .Select(storageKey => (storageKey, ParseStorageKey(storageKey)))
            .Where(artifact => artifact.Item2 is not null);

    /// <summary>
    /// Several versions share a key, so keys are made distinct by the handler's key comparer.
    /// </summary>
    public override IObservable<TKey> EnumerateKeys() =>
        EnumerateArtifacts().Select(artifact => artifact.Id.Key).Distinct(new KeyEqualityComparer<TKey, TVersion>(ArtifactHandler));

    /// <summary>
    /// Two objects may parse to the same artifact; each id is listed once.
    /// </summary>
    public override IObservable<ArtifactId<TKey, TVersion>> EnumerateVersions(TKey key) =>
        EnumerateArtifacts()
            .Where(artifact => ArtifactHandler.KeyComparer.Compare(artifact.Id.Key, key) == 0)
            .Select(artifact => artifact.Id)
            .Distinct(new ArtifactIdEqualityComparer<TKey, TVersion>(ArtifactHandler));

    public override async Task<RepositoryMetadataDownload> GetMetadataAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
    {
        try
        {
            var (storageKey, currentETag) = await FindAsync(key, version, cancellationToken);
            // A matching entity tag means the caller already has the current copy; null means not
            // modified.
            if (etag is not null && etag == currentETag)
                return null;
            // The metadata is copied into the download before this stream is disposed.
            using var stream = await OpenMetadataAsync(storageKey, cancellationToken);
            return await RepositoryMetadataDownload.CreateFromStreamAsync(stream, currentETag, new AsyncContext(progress, cancellationToken));
        }
        catch (Exception exception)
        {
            // Every failure, the missing artifact included, leaves through
            // RepositoryException.Wrap.
            throw RepositoryException.Wrap(exception);
        }
    }

    public override async Task<RepositoryContentDownload> GetContentAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
    {
        try
        {
            var (storageKey, currentETag) = await FindAsync(key, version, cancellationToken);
            if (etag is not null && etag == currentETag)
                return null;
            // Only content honours allowRedirection; metadata is always copied.
            return await OpenContentAsync(storageKey, currentETag, allowRedirection, new AsyncContext(progress, cancellationToken));
        }
        catch (Exception exception)
        {
            throw RepositoryException.Wrap(exception);
        }
    }

    /// <summary>
    /// The entity tag is the hash of the browse data, so it changes whenever the listing does.
    /// </summary>
    public override async Task<RepositoryBrowseDataDownload> GetBrowseDataAsync(string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
    {
        try
        {
            var items = new List<ArtifactBrowseData<TKey, TVersion>>();
            // The whole listing is gathered first, then browse data is built for one artifact at a
            // time.
            foreach (var (storageKey, id) in await EnumerateArtifacts().ToList())
                items.Add(await CreateBrowseDataAsync(id, storageKey, cancellationToken));
            // Grouping keeps first-seen key order, so the hash, and with it the tag, also depends
            // on the storage's listing order.
            using var stream = ArtifactBrowseDataHelper.Serialize(GroupBrowseData(items), null);
            string currentETag;
            // MD5 serves only as a change tag: 32 lowercase hex digits, e.g. bytes 0xAB 0x01 read
            // as "AB-01" and become "ab01".
            using (var md5 = MD5.Create())
                currentETag = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            // The listing is built and hashed even when unchanged; only the copy is saved.
            if (etag is not null && etag == currentETag)
                return null;
            // Hashing read the stream to its end; rewind before copying.
            stream.Position = 0;
            return await RepositoryBrowseDataDownload.CreateFromStreamAsync(stream, currentETag, new AsyncContext(progress, cancellationToken));
        }
        catch (Exception exception)
        {
            throw RepositoryException.Wrap(exception);
        }
    }

    private async Task<(string StorageKey, string ETag)> FindAsync(TKey key, TVersion version, CancellationToken cancellationToken)
    {
        var comparer = new ArtifactIdEqualityComparer<TKey, TVersion>(ArtifactHandler);
        var wanted = new ArtifactId<TKey, TVersion>(key, version);
        // When several objects parse to the same artifact, the first one listed wins.
        var found = await EnumerateArtifacts().Where(artifact => comparer.Equals(artifact.Id, wanted)).FirstOrDefaultAsync();
        // No match yields the default tuple, whose StorageKey is null.
        if (found.StorageKey is null)
            throw new RepositoryNoSuchArtifactException($"{Name}: {key} {version} not found.");
        // The entity tag comes from the object's metadata, not from its content.
        return (found.StorageKey, (await Storage.GetObjectMetadataAsync(found.StorageKey, cancellationToken)).ETag);
    }

    public override IEnumerable<IStorage> GetAssociatedStorages()
    {
        yield return Storage;
    }

    public override IEnumerable<IRepository<TKey, TVersion>> GetAssociatedRepositories()
    {
        // Draws on no other repository, so IsInitialized and disposal concern only this one.
        yield break;
    }
}
