using System.Collections;

namespace Deployment.Repository;

public abstract class RepositoryCollectionBase<TRepository, TKey, TVersion> : IRepositoryCollection<TRepository, TKey, TVersion>
    where TRepository : IRepository<TKey, TVersion>
{
    private readonly List<TRepository> _repositories = [];
    private readonly Dictionary<string, TRepository> _byName = new(StringComparer.OrdinalIgnoreCase);

    public void Add(TRepository repository)
    {
        // The name index is filled first, so a duplicate name throws before the list changes and
        // the two stay in step.
        _byName.Add(repository.Name, repository);
        _repositories.Add(repository);
    }

    public TRepository this[string name] => _byName[name];

    public bool TryGetRepository(string name, out TRepository repository) => _byName.TryGetValue(name, out repository);

    public IEnumerator<TRepository> GetEnumerator() => _repositories.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Disposes in insertion order; a repository also disposed by its owner ignores the repeated
    /// call.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        foreach (var repository in _repositories)
            await repository.DisposeAsync();
    }
}
