namespace Deployment.Repository;

/// <summary>
/// All browse data entries of one key; browse data is serialized as a list of these.
/// </summary>
public class ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, TArtifactBrowseData>
    where TArtifactBrowseData : ArtifactBrowseData<TKey, TVersion>
{
    public TKey Key { get; set; }

    public List<TArtifactBrowseData> Collection { get; set; }
}
