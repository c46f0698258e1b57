namespace Deployment.Repository;

/// <summary>
/// Bytes transferred so far, reported through AsyncContext.Progress.
/// </summary>
public sealed class RepositoryProgressInfo(long bytesTransferred)
{
    public long BytesTransferred { get; } = bytesTransferred;
}
