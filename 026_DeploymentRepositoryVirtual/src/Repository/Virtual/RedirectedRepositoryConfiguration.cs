namespace Deployment.Repository.Virtual;

/// <summary>
/// Configuration of type "Redirected".
/// </summary>
public class RedirectedRepositoryConfiguration<TKey, TVersion> : RepositoryConfigurationBase<TKey, TVersion>
{
    public string SourceRepository { get; set; }
}
