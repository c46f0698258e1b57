namespace Deployment.Repository.Internal;

/// <summary>
/// Keys are equal when the handler's comparer says so; each key type hashes alike the keys its
/// comparer finds equal.
/// </summary>
internal sealed class KeyEqualityComparer<TKey, TVersion>(IArtifactHandler<TKey, TVersion> artifactHandler) : IEqualityComparer<TKey>
{
    public bool Equals(TKey x, TKey y) => artifactHandler.KeyComparer.Compare(x, y) == 0;

    public int GetHashCode(TKey obj) => obj?.GetHashCode() ?? 0;
}
