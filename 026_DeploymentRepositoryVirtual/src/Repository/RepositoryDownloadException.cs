namespace Deployment.Repository;

/// <summary>
/// Failure of a download, with an optional inner exception.
/// </summary>
public class RepositoryDownloadException : RepositoryException
{
    public RepositoryDownloadException(string message, Exception innerException = null) : base(message, innerException)
    {
    }
}
