using System.Configuration;
using Deployment.Common;
using Deployment.Storage;
using Microsoft.Extensions.Configuration;

namespace Deployment.Repository;

/// <summary>
/// Builds the storages of the "storages" section, then one repository for each entry of the
/// artifact kind's section, in order, by the entry's "type". An entry may name the repositories
/// and storages defined before it.
/// </summary>
public abstract class RepositoryBuilderBase<TKey, TVersion, TRepository>
    where TRepository : IRepository<TKey, TVersion>
{
    private readonly IConfiguration _configuration;
    private readonly string _sectionName;
    private readonly IEnvironment _environment;
    /// <summary>
    /// Type names match ignoring case; registering a type again replaces its earlier factory.
    /// </summary>
    private readonly Dictionary<string, Func<IConfigurationSection, IDictionary<string, IRepository<TKey, TVersion>>, IDictionary<string, IStorage>, TRepository>> _factories = new(StringComparer.OrdinalIgnoreCase);

    protected RepositoryBuilderBase(IConfiguration configuration, string sectionName, IEnvironment environment)
    {
        _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        _sectionName = sectionName;
        _environment = environment ?? throw new ArgumentNullException(nameof(environment));
    }

    protected void Use<TConfiguration>(string type, Func<TConfiguration, IEnvironment, TRepository> factory)
        where TConfiguration : RepositoryConfigurationBase<TKey, TVersion>, new()
    {
        _factories[type] = (section, repositories, storages) =>
        {
            // An entry without bindable values yields null from Get; a default configuration
            // stands in.
            var configuration = section.Get<TConfiguration>() ?? new TConfiguration();
            configuration.Repositories = repositories;
            configuration.Storages = storages;
            var browseDataStorage = section["browseDataStorage"];
            // Without browseDataStorage the configuration's own default stays; naming a storage
            // not built yet throws.
            if (browseDataStorage is not null)
                configuration.BrowseDataStorage = (browseDataStorage, storages.TryGetValue(browseDataStorage, out var storage)
                    ? storage
                    : throw new ConfigurationErrorsException($"Storage '{browseDataStorage}' is undefined."));
            return factory(configuration, _environment);
        };
    }

    public async Task<IReadOnlyList<TRepository>> BuildAsync(Action<StorageBuilder> configureStorages, CancellationToken cancellationToken = default)
    {
        // Storage names match ignoring case; every builder is given the same map, so the order in
        // the section matters.
        var storages = new Dictionary<string, IStorage>(StringComparer.OrdinalIgnoreCase);
        foreach (var storageConfiguration in _configuration.GetSection("storages").GetChildren())
        {
            var builder = new StorageBuilder(storageConfiguration, _environment.FileSystem, storages, _environment.Logger);
            // Lets the caller register storage types on each builder before it builds.
            configureStorages?.Invoke(builder);
            await builder.BuildAsync(cancellationToken);
        }

        var repositories = new Dictionary<string, IRepository<TKey, TVersion>>(StringComparer.OrdinalIgnoreCase);
        var result = new List<TRepository>();
        // Entries are built in order; the result keeps that order.
        foreach (var section in _configuration.GetSection(_sectionName).GetChildren())
        {
            var type = section["type"] ?? throw new ConfigurationErrorsException($"{section.Path}: type is missing.");
            if (!_factories.TryGetValue(type, out var factory))
                throw new ConfigurationErrorsException($"{section.Path}: type '{type}' is unknown.");
            var repository = factory(section, repositories, storages);
            // Registered only after it is built, so an entry can name repositories before it but
            // never itself or later ones.
            repositories[repository.Name] = repository;
            result.Add(repository);
        }
        return result;
    }
}
