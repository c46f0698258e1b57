namespace Deployment.Repository.Internal;

internal sealed class ArtifactIdEqualityComparer<TKey, TVersion>(IArtifactHandler<TKey, TVersion> artifactHandler) : IEqualityComparer<ArtifactId<TKey, TVersion>>
{
    public bool Equals(ArtifactId<TKey, TVersion> x, ArtifactId<TKey, TVersion> y) =>
        ReferenceEquals(x, y) || x is not null && y is not null &&
        artifactHandler.KeyComparer.Compare(x.Key, y.Key) == 0 &&
        artifactHandler.VersionComparer.Compare(x.Version, y.Version) == 0;

    /// <summary>
    /// The hash uses the types' own hash codes, not the handler's comparers, so ids those comparers
    /// call equal must also hash alike.
    /// </summary>
    public int GetHashCode(ArtifactId<TKey, TVersion> obj) =>
        obj is null ? 0 : (obj.Key?.GetHashCode() ?? 0) ^ (obj.Version?.GetHashCode() ?? 0);
}
