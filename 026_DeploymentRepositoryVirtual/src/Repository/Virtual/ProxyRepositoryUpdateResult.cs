namespace Deployment.Repository.Virtual;

/// <summary>
/// What one update of a proxy repository did, artifact by artifact, and what failed.
/// </summary>
public sealed class ProxyRepositoryUpdateResult<TKey, TVersion>(long sequence)
{
    public long Sequence { get; } = sequence;

    public List<Exception> Exceptions { get; } = [];

    public List<ArtifactId<TKey, TVersion>> AddedArtifacts { get; } = [];

    public List<ArtifactId<TKey, TVersion>> ChangedArtifacts { get; } = [];

    public List<ArtifactId<TKey, TVersion>> DeletedArtifacts { get; } = [];

    public List<ArtifactId<TKey, TVersion>> UnchangedArtifacts { get; } = [];
}
