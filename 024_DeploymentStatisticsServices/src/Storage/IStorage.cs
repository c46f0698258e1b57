namespace Deployment.Storage;

/// <summary>
/// A flat store of named objects; names use '/' to form folders.
/// </summary>
public interface IStorage
{
    Task CreateObjectAsync(string name, Stream content, CancellationToken cancellationToken);

    /// <summary>
    /// The names of all objects, or of those that start with the prefix.
    /// </summary>
    IObservable<string> EnumerateObjects(string prefix = null);

    /// <summary>
    /// Throws FileNotFoundException when there is no such object.
    /// </summary>
    Task<StorageObjectContent> GetObjectContentAsync(string name, CancellationToken cancellationToken = default);

    Task<StorageObjectMetadata> GetObjectMetadataAsync(string name, CancellationToken cancellationToken = default);

    Task<bool> ExistsObjectAsync(string name, CancellationToken cancellationToken = default);

    Task DeleteObjectAsync(string name, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gives an address the object can be read from directly, where the storage has one.
    /// </summary>
    bool TryGetObjectUri(string name, out Uri uri);
}
