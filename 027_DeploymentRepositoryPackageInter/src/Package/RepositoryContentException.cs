namespace Deployment.Repository.Package;

/// <summary>
/// A package content download that cannot be read as a package.
/// </summary>
public class RepositoryContentException : RepositoryException
{
    public RepositoryContentException(string message, Exception innerException = null) : base(message, innerException)
    {
    }
}
