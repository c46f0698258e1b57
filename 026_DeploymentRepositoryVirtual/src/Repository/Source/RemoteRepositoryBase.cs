using System.Net.Http;
using System.Configuration;
using System.Net;
using System.Net.Http.Headers;
using System.Reactive.Linq;
using Deployment.Common;
using Deployment.Storage;

namespace Deployment.Repository.Source;

/// <summary>
/// A repository served over HTTP at "Url": "{kind}/browsedata" lists the artifacts, and
/// "{kind}/metadata" and "{kind}/content" with the key's and version's dictionary as query serve
/// one artifact, where {kind} is the handler's URL part. Entity tags travel as If-None-Match and
/// ETag; a redirected download is the address itself.
/// </summary>
public abstract class RemoteRepositoryBase<TKey, TVersion> : RepositoryBase<TKey, TVersion>
{
    /// <summary>
    /// One client shared by all instances and never disposed, so connections are reused across
    /// repositories.
    /// </summary>
    private static readonly HttpClient s_httpClient = new();
    private readonly Uri _baseUri;

    protected RemoteRepositoryBase(RemoteRepositoryConfiguration<TKey, TVersion> configuration, IEnvironment environment) : base(environment, true)
    {
        if (configuration is null) throw new ArgumentNullException(nameof(configuration));
        Name = configuration.Name ?? throw new ConfigurationErrorsException("Name is missing.");
        IsPublic = configuration.IsPublic;
        // The trailing slash makes relative paths append to the last segment instead of replacing
        // it: a base ending in "/repo" becomes "/repo/", and "x/browsedata" then resolves under
        // it, not beside it.
        _baseUri = new Uri((configuration.Url ?? throw new ConfigurationErrorsException("Url is missing.")).TrimEnd('/') + "/");
    }

    public override string Name { get; }

    public override bool IsPublic { get; }

    protected override bool IsInitializedSelf => true;

    /// <summary>
    /// Each subscription downloads the full browse data again, without an entity tag.
    /// </summary>
    private IObservable<ArtifactBrowseData<TKey, TVersion>> EnumerateBrowseData() =>
        Observable.FromAsync(async cancellationToken =>
            {
                using var download = await GetBrowseDataAsync(cancellationToken: cancellationToken);
                // Neither a tag nor redirection is passed, so the download is never null and holds
                // the data itself.
                return ExtractBrowseData(download);
            })
            .SelectMany(list => list.SelectMany(item => item.Collection));

    /// <summary>
    /// Not made distinct: each key appears once only if the server groups by key, as
    /// GroupBrowseData does.
    /// </summary>
    public override IObservable<TKey> EnumerateKeys() => EnumerateBrowseData().Select(item => item.Key);

    public override IObservable<ArtifactId<TKey, TVersion>> EnumerateVersions(TKey key) =>
        EnumerateBrowseData()
            .Where(item => ArtifactHandler.KeyComparer.Compare(item.Key, key) == 0)
            .Select(item => new ArtifactId<TKey, TVersion>(item.Key, item.Version));

    public override Task<RepositoryMetadataDownload> GetMetadataAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false) =>
        GetAsync(GetArtifactUri("metadata", key, version), etag, new ConstructionInfo<RepositoryMetadataDownload>
        {
            DownloadFromStreamCtor = RepositoryMetadataDownload.CreateFromStreamAsync,
            DownloadFromUriCtor = RepositoryMetadataDownload.CreateFromUri,
            AllowRedirection = allowRedirection
        }, new AsyncContext(progress, cancellationToken));

    public override Task<RepositoryContentDownload> GetContentAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false) =>
        GetAsync(GetArtifactUri("content", key, version), etag, new ConstructionInfo<RepositoryContentDownload>
        {
            DownloadFromStreamCtor = RepositoryContentDownload.CreateFromStreamAsync,
            DownloadFromUriCtor = RepositoryContentDownload.CreateFromUri,
            AllowRedirection = allowRedirection
        }, new AsyncContext(progress, cancellationToken));

    public override Task<RepositoryBrowseDataDownload> GetBrowseDataAsync(string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false) =>
        GetAsync(new Uri(_baseUri, ArtifactHandler.UrlPart + "/browsedata"), etag, new ConstructionInfo<RepositoryBrowseDataDownload>
        {
            DownloadFromStreamCtor = RepositoryBrowseDataDownload.CreateFromStreamAsync,
            DownloadFromUriCtor = RepositoryBrowseDataDownload.CreateFromUri,
            AllowRedirection = allowRedirection
        }, new AsyncContext(progress, cancellationToken));

    private Uri GetArtifactUri(string part, TKey key, TVersion version)
    {
        var dictionary = new Dictionary<string, string>();
        ArtifactHandler.PutKeyIntoDictionary(key, dictionary);
        ArtifactHandler.PutVersionIntoDictionary(version, dictionary);
        // Pairs are ordinally sorted and escaped, so one key and version always give the same
        // address; e.g. {b=2, a=1} gives "a=1&b=2".
        var query = string.Join("&", dictionary.OrderBy(pair => pair.Key, StringComparer.Ordinal)
            .Select(pair => $"{Uri.EscapeDataString(pair.Key)}={Uri.EscapeDataString(pair.Value)}"));
        return new Uri(_baseUri, $"{ArtifactHandler.UrlPart}/{part}?{query}");
    }

    private static async Task<TDownload> GetAsync<TDownload>(Uri uri, string etag, ConstructionInfo<TDownload> constructionInfo, AsyncContext ctx)
        where TDownload : RepositoryDownloadBase
    {
        // Redirection returns the address without any request, so neither the tag nor the
        // artifact's existence is checked.
        if (constructionInfo.AllowRedirection)
            return constructionInfo.DownloadFromUriCtor(uri, etag);
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, uri);
            if (etag is not null)
                request.Headers.IfNoneMatch.Add(new EntityTagHeaderValue("\"" + etag + "\""));
            // ResponseHeadersRead lets the body stream into the copy instead of being buffered
            // first.
            using var response = await s_httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, ctx.CancellationToken);
            // Not modified maps to null, as a matching tag does locally.
            if (response.StatusCode == HttpStatusCode.NotModified)
                return null;
            if (response.StatusCode == HttpStatusCode.NotFound)
                throw new RepositoryNoSuchArtifactException($"{uri} not found.");
            response.EnsureSuccessStatusCode();
            using var stream = await response.Content.ReadAsStreamAsync();
            // The response is disposed on return, so the download must hold its own copy; a
            // missing ETag header gives a null tag.
            return await constructionInfo.DownloadFromStreamCtor(stream, response.Headers.ETag?.Tag.Trim('"'), ctx);
        }
        catch (Exception exception)
        {
            // Every failure, the not-found exception included, passes through
            // RepositoryException.Wrap.
            throw RepositoryException.Wrap(exception);
        }
    }

    public override IEnumerable<IStorage> GetAssociatedStorages()
    {
        // Owns no storages or repositories, so disposal has nothing further to release.
        yield break;
    }

    public override IEnumerable<IRepository<TKey, TVersion>> GetAssociatedRepositories()
    {
        yield break;
    }
}
