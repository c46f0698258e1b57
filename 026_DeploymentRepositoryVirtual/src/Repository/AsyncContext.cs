namespace Deployment.Repository;

/// <summary>
/// Bundles a download's progress sink and cancellation; the progress may be null.
/// </summary>
public sealed class AsyncContext(IProgress<RepositoryProgressInfo> progress, CancellationToken cancellationToken)
{
    public IProgress<RepositoryProgressInfo> Progress { get; } = progress;

    public CancellationToken CancellationToken { get; } = cancellationToken;
}
