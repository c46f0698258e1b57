namespace Deployment.Repository.Virtual;

/// <summary>
/// Configuration of type "CachedKeysAndVersions": how long the source's listings are kept.
/// </summary>
public class CachedKeysAndVersionsRepositoryConfiguration<TKey, TVersion> : RepositoryConfigurationBase<TKey, TVersion>
{
    public string SourceRepository { get; set; }

    public int CacheDurationInMinutes { get; set; }
}
