/*
 * Carries an artifact's key, fixed once constructed, and its version, which only derived types may
 * replace, with a localized name and description any caller may set.
 */
using Deployment.Repository.Metadata;

namespace Deployment.Repository;

/// <summary>
/// What a repository lists about one artifact.
/// </summary>
public class ArtifactBrowseData<TKey, TVersion>
{
    public ArtifactBrowseData(TKey key, TVersion version)
    {
        Key = key;
        Version = version;
    }

    public TKey Key { get; }

    public TVersion Version { get; protected set; }

    public LocalizedStringTable Name { get; set; }

    public LocalizedStringTable Description { get; set; }
}
