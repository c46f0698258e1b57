namespace Deployment.Storage;

/// <summary>
/// An object's content, open for reading; disposing it closes the stream.
/// </summary>
public sealed class StorageObjectContent(Stream stream, StorageObjectMetadata metadata) : IDisposable
{
    public Stream Stream { get; } = stream;

    public StorageObjectMetadata Metadata { get; } = metadata;

    public void Dispose() => Stream.Dispose();
}
