namespace Deployment.Search.Package.Internal;

/// <summary>
/// The search index of one repository, kept in memory. A crawl replaces it at once, so a search
/// sees either the old or the new index.
/// </summary>
public abstract class LocalSearchDbContextBase<TKey, TVersion, TCriteria, TPayload>
{
    private IReadOnlyList<SearchResult<TKey, TVersion, TPayload>> _entries = [];

    public IReadOnlyList<SearchResult<TKey, TVersion, TPayload>> Entries => Volatile.Read(ref _entries);

    public void Replace(IEnumerable<SearchResult<TKey, TVersion, TPayload>> entries) => Volatile.Write(ref _entries, entries.ToList());

    public abstract bool Matches(TPayload payload, TCriteria criteria);
}
