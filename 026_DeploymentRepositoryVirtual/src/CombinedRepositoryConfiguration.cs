using Deployment.Storage;

namespace Deployment.Repository.Virtual
{
    /// <summary>
    ///   <para>Holds required configuration information for repository of type "combined".</para>
    /// </summary>
    public class CombinedRepositoryConfiguration<TKey, TVersion> : RepositoryConfigurationBase<TKey, TVersion>
    {
        /// <summary>
        /// Names of the source repositories, in the order they are queried; each name must appear
        /// in Repositories.
        /// </summary>
        public string[] SourceRepositories { get; set; }
    }
}
