namespace Deployment.Search.Package.Internal;

public interface ILocalSearchCrawler<out TDbContext>
{
    /// <summary>
    /// The index the crawler fills for the repository.
    /// </summary>
    TDbContext GetDbContext(string repositoryName);
}
