using System.Configuration;
using System.IO.Abstractions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Deployment.Storage;

/// <summary>
/// Builds the storage that one "storages" entry describes: a folder given by its "path".
/// </summary>
public sealed class StorageBuilder(
    IConfiguration configuration,
    IFileSystem fileSystem,
    IDictionary<string, IStorage> storages,
    ILogger logger)
{
    public Task<IStorage> BuildAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var name = configuration["name"];
        // A missing "path" stops the build with a ConfigurationErrorsException that names the
        // entry.
        var path = configuration["path"] ??
            throw new ConfigurationErrorsException($"{name}: path is missing.");
        IStorage storage = new FileSystemStorage(fileSystem, path);
        // A later entry with the same name replaces the earlier storage.
        storages[name] = storage;
        logger?.LogInformation($"Storage {name} at {path}");
        return Task.FromResult(storage);
    }
}
