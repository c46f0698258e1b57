namespace Deployment.Repository;

/// <summary>
/// Thrown when no artifact has the given key and version, locally or as HTTP 404.
/// </summary>
public class RepositoryNoSuchArtifactException : RepositoryException
{
    public RepositoryNoSuchArtifactException(string message, Exception innerException = null) : base(message, innerException)
    {
    }
}
