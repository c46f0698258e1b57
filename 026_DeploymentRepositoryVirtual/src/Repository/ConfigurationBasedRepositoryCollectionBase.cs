using Deployment.Storage;
using Microsoft.Extensions.Configuration;

namespace Deployment.Repository;

/// <summary>
/// Holds the repositories that the builder makes from the configuration.
/// </summary>
public abstract class ConfigurationBasedRepositoryCollectionBase<TRepository, TKey, TVersion> : RepositoryCollectionBase<TRepository, TKey, TVersion>
    where TRepository : IRepository<TKey, TVersion>
{
    protected ConfigurationBasedRepositoryCollectionBase(IConfiguration configuration, Action<StorageBuilder> configureStorages, Func<IConfiguration, RepositoryBuilderBase<TKey, TVersion, TRepository>> createBuilder)
    {
        // Blocks on the async build, since a constructor cannot await; a duplicate repository name
        // throws in Add.
        foreach (var repository in createBuilder(configuration).BuildAsync(configureStorages).GetAwaiter().GetResult())
            Add(repository);
    }
}
