using System.Reactive.Linq;
using Deployment.Common;
using Deployment.Repository;
using Deployment.UpdateScheduler.Services.UpdateScheduler;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Deployment.Search.Package.Internal;

/// <summary>
/// Indexes the artifacts of the repositories of a collection, each repository into its own
/// index; with an update scheduler, again every configured interval.
/// </summary>
public abstract class LocalSearchCrawlerBase<TRepository, TRepositoryCollection, TKey, TVersion, TCriteria, TPayload, TDbContext, TDbContextProvider>
    : ILocalSearchCrawler<TDbContext>
    where TRepository : IRepository<TKey, TVersion>
    where TRepositoryCollection : IRepositoryCollection<TRepository, TKey, TVersion>
    where TPayload : class, ISearchPayload
    where TDbContext : LocalSearchDbContextBase<TKey, TVersion, TCriteria, TPayload>, new()
    where TDbContextProvider : LocalSearchDbContextProviderBase<TDbContext>
{
    private readonly TRepositoryCollection _repositoryCollection;
    private readonly LocalSearchCrawlerOptions _options;
    private readonly TDbContextProvider _dbContextProvider;
    private readonly IEnvironment _environment;

    protected LocalSearchCrawlerBase(TRepositoryCollection repositoryCollection, IOptions<LocalSearchCrawlerOptions> options,
        TDbContextProvider dbContextProvider, IEnvironment environment, IUpdateScheduler updateScheduler, string artifactKind)
    {
        _repositoryCollection = repositoryCollection ?? throw new ArgumentNullException(nameof(repositoryCollection));
        // Missing options fall back to the defaults instead of failing.
        _options = options?.Value ?? new LocalSearchCrawlerOptions();
        _dbContextProvider = dbContextProvider ?? throw new ArgumentNullException(nameof(dbContextProvider));
        _environment = environment ?? throw new ArgumentNullException(nameof(environment));
        // A zero or negative interval, or no scheduler, means no periodic crawl; CrawlAsync then
        // runs only when called.
        if (updateScheduler is not null && _options.UpdateIntervalInMinutes > 0)
            updateScheduler.RegisterUpdater($"{artifactKind} search", TimeSpan.FromMinutes(_options.UpdateIntervalInMinutes), CrawlAsync);
    }

    protected abstract IArtifactHandler<TKey, TVersion> ArtifactHandler { get; }

    /// <summary>
    /// What the index keeps about one artifact; null when its content still has the entity tag
    /// given.
    /// </summary>
    protected abstract Task<TPayload> GetPayloadAsync(TRepository repository, TKey key, TVersion version, string etag, CancellationToken cancellationToken);

    public TDbContext GetDbContext(string repositoryName) => _dbContextProvider.GetDbContext(repositoryName);

    /// <summary>
    /// Indexes every configured repository anew. An artifact whose content has not changed keeps
    /// what was read before; one that cannot be read is left out and logged.
    /// </summary>
    public async Task CrawlAsync(CancellationToken cancellationToken)
    {
        // With no repository names configured (null or empty), every repository is crawled; names
        // match ignoring case.
        foreach (var repository in _repositoryCollection.Where(r => _options.Repositories is not { Length: > 0 } || _options.Repositories.Contains(r.Name, StringComparer.OrdinalIgnoreCase)))
        {
            var dbContext = GetDbContext(repository.Name);
            // Entries of the last crawl, used to keep the payload of an artifact whose content has
            // not changed.
            var previous = dbContext.Entries;
            var entries = new List<SearchResult<TKey, TVersion, TPayload>>();
            // Every key and version is listed before any payload is read.
            foreach (var artifact in await repository.EnumerateKeys().SelectMany(repository.EnumerateVersions).ToList())
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Matched through the handler's comparers, not by equality of the values; each
                // artifact searches the whole previous list.
                var known = previous.FirstOrDefault(entry =>
                    ArtifactHandler.KeyComparer.Compare(entry.Key, artifact.Key) == 0 &&
                    ArtifactHandler.VersionComparer.Compare(entry.Version, artifact.Version) == 0);
                try
                {
                    // A null payload means the content is unchanged, so the old payload is kept;
                    // with no old entry either, the artifact is left out.
                    var payload = await GetPayloadAsync(repository, artifact.Key, artifact.Version, known?.Payload.ETag, cancellationToken) ?? known?.Payload;
                    if (payload is not null)
                        entries.Add(new SearchResult<TKey, TVersion, TPayload>(artifact.Key, artifact.Version, payload));
                }
                catch (RepositoryException exception)
                {
                    _environment.Logger?.LogWarning($"{repository.Name}: {artifact} is not indexed: {exception.Message}");
                }
            }
            // The index is replaced as a whole, so artifacts no longer in the repository drop out.
            dbContext.Replace(entries);
        }
    }
}
