namespace Deployment.Repository.Source;

/// <summary>
/// Configuration of type "Local": the artifacts are the objects of one storage.
/// </summary>
public class LocalRepositoryConfiguration<TKey, TVersion> : RepositoryConfigurationBase<TKey, TVersion>
{
    public string Storage { get; set; }
}
