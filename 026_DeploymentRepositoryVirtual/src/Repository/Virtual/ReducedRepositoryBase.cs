using System.Configuration;
using System.Reactive.Linq;
using Deployment.Common;
using Deployment.Repository.Internal;

namespace Deployment.Repository.Virtual;

/// <summary>
/// Shows only the configured keys of its source; any other key is not there.
/// </summary>
public abstract class ReducedRepositoryBase<TKey, TVersion> : DelegatingRepositoryBase<TKey, TVersion>
{
    private readonly string[] _keys;
    /// <summary>
    /// Parsed on first use by the artifact handler.
    /// </summary>
    private TKey[] _parsedKeys;

    protected ReducedRepositoryBase(ReducedRepositoryConfiguration<TKey, TVersion> configuration, IEnvironment environment)
        : base(configuration, configuration?.SourceRepository, environment)
    {
        _keys = configuration.Keys ?? throw new ConfigurationErrorsException("Keys are missing.");
    }

    private bool IsIncluded(TKey key)
    {
        // An unparsable configured key fails on the first request, not in the constructor.
        _parsedKeys ??= _keys.Select(ArtifactHandler.GetKeyFromConfigurationString).ToArray();
        // Keys match when the handler's key comparer returns 0. An empty key list includes
        // nothing.
        return _parsedKeys.Any(included => ArtifactHandler.KeyComparer.Compare(included, key) == 0);
    }

    public override IObservable<TKey> EnumerateKeys() => Source.EnumerateKeys().Where(IsIncluded);

    /// <summary>
    /// An excluded key has no versions, as if the source did not know it.
    /// </summary>
    public override IObservable<ArtifactId<TKey, TVersion>> EnumerateVersions(TKey key) =>
        IsIncluded(key) ? Source.EnumerateVersions(key) : Observable.Empty<ArtifactId<TKey, TVersion>>();

    /// <summary>
    /// An excluded key gives a faulted task, not a synchronous throw, just as a missing artifact in
    /// the source would.
    /// </summary>
    public override Task<RepositoryMetadataDownload> GetMetadataAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false) =>
        IsIncluded(key)
            ? Source.GetMetadataAsync(key, version, etag, progress, cancellationToken, allowRedirection)
            : Task.FromException<RepositoryMetadataDownload>(NoSuchArtifact(key, version));

    public override Task<RepositoryContentDownload> GetContentAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false) =>
        IsIncluded(key)
            ? Source.GetContentAsync(key, version, etag, progress, cancellationToken, allowRedirection)
            : Task.FromException<RepositoryContentDownload>(NoSuchArtifact(key, version));

    /// <summary>
    /// The source's browse data without the other keys, under the source's entity tag.
    /// </summary>
    public override async Task<RepositoryBrowseDataDownload> GetBrowseDataAsync(string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
    {
        // Null means the caller's tag still matches the source, so the caller's filtered copy is
        // current too.
        using var download = await Source.GetBrowseDataAsync(etag, progress, cancellationToken);
        if (download is null)
            return null;
        // Entries of keys outside the configured list are removed.
        var browseData = ExtractBrowseData(download).Where(item => IsIncluded(item.Key)).ToList();
        using var stream = ArtifactBrowseDataHelper.Serialize(browseData, null);
        // The source's tag is kept: the configured keys are fixed, so the same source tag always
        // yields the same filtered data.
        return await RepositoryBrowseDataDownload.CreateFromStreamAsync(stream, download.ETag, new AsyncContext(progress, cancellationToken));
    }

    /// <summary>
    /// Example message: "Name: key version not found.", with this repository's name.
    /// </summary>
    private RepositoryNoSuchArtifactException NoSuchArtifact(TKey key, TVersion version) => new($"{Name}: {key} {version} not found.");
}
