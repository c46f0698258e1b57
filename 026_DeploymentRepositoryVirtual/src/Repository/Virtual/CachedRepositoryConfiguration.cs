namespace Deployment.Repository.Virtual;

/// <summary>
/// Configuration of type "Cached": the storage that keeps the source's content.
/// </summary>
public class CachedRepositoryConfiguration<TKey, TVersion> : RepositoryConfigurationBase<TKey, TVersion>
{
    public string SourceRepository { get; set; }

    public string CacheStorage { get; set; }
}
