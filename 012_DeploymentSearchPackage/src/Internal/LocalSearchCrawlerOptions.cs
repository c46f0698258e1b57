namespace Deployment.Search.Package.Internal;

public class LocalSearchCrawlerOptions
{
    /// <summary>
    /// The names of the repositories to index; every repository of the collection when empty.
    /// </summary>
    public string[] Repositories { get; set; }

    /// <summary>
    /// How often the update scheduler indexes anew; zero leaves it to the caller.
    /// </summary>
    public int UpdateIntervalInMinutes { get; set; } = 60;
}
