namespace Deployment.Repository;

/// <summary>
/// Failure concerning metadata, with an optional inner exception.
/// </summary>
public class RepositoryMetadataException : RepositoryException
{
    public RepositoryMetadataException(string message, Exception innerException = null) : base(message, innerException)
    {
    }
}
