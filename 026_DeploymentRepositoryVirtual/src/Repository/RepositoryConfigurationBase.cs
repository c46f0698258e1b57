using Deployment.Storage;

namespace Deployment.Repository;

/// <summary>
/// What every repository entry of the configuration holds. The builder binds the entry's values
/// and hands in the repositories and storages defined so far.
/// </summary>
public class RepositoryConfigurationBase<TKey, TVersion>
{
    public string Name { get; set; }

    public bool IsPublic { get; set; }

    /// <summary>
    /// Asks the repository to count its downloads in the statistics service.
    /// </summary>
    public bool CreateStatistics { get; set; }

    public IDictionary<string, IRepository<TKey, TVersion>> Repositories { get; set; }

    public IDictionary<string, IStorage> Storages { get; set; }

    /// <summary>
    /// The storage named by the entry's "browseDataStorage" value, with that name.
    /// </summary>
    public (string Name, IStorage Storage) BrowseDataStorage { get; set; }
}
