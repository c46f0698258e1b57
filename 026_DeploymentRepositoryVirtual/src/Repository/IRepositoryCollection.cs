namespace Deployment.Repository;

/// <summary>
/// Repositories of one artifact kind, found by name (case-insensitive).
/// </summary>
public interface IRepositoryCollection<TRepository, TKey, TVersion> : IEnumerable<TRepository>, IAsyncDisposable
    where TRepository : IRepository<TKey, TVersion>
{
    TRepository this[string name] { get; }

    bool TryGetRepository(string name, out TRepository repository);
}
