namespace Deployment.Storage;

/// <summary>
/// The entity tag changes whenever the object's content changes.
/// </summary>
public sealed class StorageObjectMetadata(string eTag, long length)
{
    public string ETag { get; } = eTag;

    public long Length { get; } = length;
}
