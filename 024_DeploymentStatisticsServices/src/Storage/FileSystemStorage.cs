using System.IO.Abstractions;
using System.Reactive.Linq;
using System.Security.Cryptography;

namespace Deployment.Storage;

/// <summary>
/// Keeps each object as one file under a root folder; the '/' of an object name makes subfolders.
/// The entity tag is the MD5 hash of the content.
/// </summary>
public sealed class FileSystemStorage(IFileSystem fileSystem, string rootPath) : IStorage
{
    public async Task CreateObjectAsync(string name, Stream content, CancellationToken cancellationToken)
    {
        var path = GetPath(name);
        // Parent folders for names like "a/b/c" are created as needed; Create then overwrites any
        // existing object.
        fileSystem.Directory.CreateDirectory(fileSystem.Path.GetDirectoryName(path));
        using var file = fileSystem.File.Create(path);
        // 81920 is the default CopyToAsync buffer size, given here only to reach the overload that
        // takes a token.
        await content.CopyToAsync(file, 81920, cancellationToken);
    }

    public IObservable<string> EnumerateObjects(string prefix = null) =>
        Observable.Defer(() => (fileSystem.Directory.Exists(rootPath)
                ? fileSystem.Directory.EnumerateFiles(rootPath, "*", SearchOption.AllDirectories)
                : [])
            .Select(path => path.Substring(rootPath.TrimEnd('/', '\\').Length + 1).Replace('\\', '/'))
            .Where(name => prefix is null || name.StartsWith(prefix, StringComparison.Ordinal))
            .OrderBy(name => name, StringComparer.Ordinal)
            .ToObservable());

    public async Task<StorageObjectContent> GetObjectContentAsync(string name, CancellationToken cancellationToken = default)
    {
        // Metadata comes first, so a missing object throws FileNotFoundException before any stream
        // is opened.
        var metadata = await GetObjectMetadataAsync(name, cancellationToken);
        return new StorageObjectContent(fileSystem.File.OpenRead(GetPath(name)), metadata);
    }

    public Task<StorageObjectMetadata> GetObjectMetadataAsync(string name, CancellationToken cancellationToken = default)
    {
        var path = GetPath(name);
        if (!fileSystem.File.Exists(path))
            throw new FileNotFoundException($"Object '{name}' not found.", name);
        using var file = fileSystem.File.OpenRead(path);
        using var md5 = MD5.Create();
        // The tag is 32 lowercase hex digits; every metadata call reads and hashes the whole file.
        var eTag = BitConverter.ToString(md5.ComputeHash(file)).Replace("-", "").ToLowerInvariant();
        return Task.FromResult(new StorageObjectMetadata(eTag, file.Length));
    }

    public Task<bool> ExistsObjectAsync(string name, CancellationToken cancellationToken = default) =>
        Task.FromResult(fileSystem.File.Exists(GetPath(name)));

    public Task DeleteObjectAsync(string name, CancellationToken cancellationToken = default)
    {
        fileSystem.File.Delete(GetPath(name));
        return Task.CompletedTask;
    }

    /// <summary>
    /// The file's address, for an object that exists.
    /// </summary>
    public bool TryGetObjectUri(string name, out Uri uri)
    {
        var path = GetPath(name);
        uri = fileSystem.File.Exists(path) ? new Uri(fileSystem.Path.GetFullPath(path)) : null;
        return uri is not null;
    }

    private string GetPath(string name) =>
        fileSystem.Path.Combine(rootPath, (name ?? throw new ArgumentNullException(nameof(name))).Replace('/', fileSystem.Path.DirectorySeparatorChar));
}
