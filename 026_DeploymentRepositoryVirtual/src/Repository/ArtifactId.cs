namespace Deployment.Repository;

/// <summary>
/// Has no equality of its own; compare through ArtifactIdEqualityComparer.
/// </summary>
public class ArtifactId<TKey, TVersion>
{
    public ArtifactId(TKey key, TVersion version)
    {
        Key = key;
        Version = version;
    }

    public TKey Key { get; }

    public TVersion Version { get; }

    public override string ToString() => $"{Key} {Version}";
}
