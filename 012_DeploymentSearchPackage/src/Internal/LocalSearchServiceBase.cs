using Deployment.Repository;

namespace Deployment.Search.Package.Internal;

/// <summary>
/// Searches the index that the crawler keeps for one repository.
/// </summary>
public abstract class LocalSearchServiceBase<TKey, TVersion, TCriteria, TPayload, TDbContext>
    where TDbContext : LocalSearchDbContextBase<TKey, TVersion, TCriteria, TPayload>
{
    private readonly ILocalSearchCrawler<TDbContext> _crawler;

    protected LocalSearchServiceBase(string repositoryName, ILocalSearchCrawler<TDbContext> crawler)
    {
        RepositoryName = repositoryName ?? throw new ArgumentNullException(nameof(repositoryName));
        _crawler = crawler ?? throw new ArgumentNullException(nameof(crawler));
    }

    public string RepositoryName { get; }

    protected abstract IArtifactHandler<TKey, TVersion> ArtifactHandler { get; }

    /// <summary>
    /// The indexed artifacts that match, by key, the newest version of each key first.
    /// </summary>
    public IReadOnlyList<SearchResult<TKey, TVersion, TPayload>> Search(TCriteria criteria)
    {
        var dbContext = _crawler.GetDbContext(RepositoryName);
        return dbContext.Entries
            .Where(entry => dbContext.Matches(entry.Payload, criteria))
            .OrderBy(entry => entry.Key, ArtifactHandler.KeyComparer)
            .ThenByDescending(entry => entry.Version, ArtifactHandler.VersionComparer)
            .ToList();
    }
}
