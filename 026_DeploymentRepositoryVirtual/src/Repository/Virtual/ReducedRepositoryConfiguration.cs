namespace Deployment.Repository.Virtual;

/// <summary>
/// Configuration of type "Reduced": the keys, as configuration strings, that the repository
/// shows of its source.
/// </summary>
public class ReducedRepositoryConfiguration<TKey, TVersion> : RepositoryConfigurationBase<TKey, TVersion>
{
    public string SourceRepository { get; set; }

    public string[] Keys { get; set; }
}
