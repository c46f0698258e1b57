using System.IO.Abstractions;

namespace Deployment.Storage;

/// <summary>
/// Keeps each object as one file under a root folder.
/// </summary>
public sealed class FileSystemStorage(IFileSystem fileSystem, string rootPath) : IStorage
{
    public async Task CreateObjectAsync(string name, Stream content, CancellationToken cancellationToken)
    {
        fileSystem.Directory.CreateDirectory(rootPath);
        using var file = fileSystem.File.Create(fileSystem.Path.Combine(rootPath, name));
        await content.CopyToAsync(file, 81920, cancellationToken);
    }
}
