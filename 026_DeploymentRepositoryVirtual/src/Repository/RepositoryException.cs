namespace Deployment.Repository;

public class RepositoryException : Exception
{
    public RepositoryException(string message, Exception innerException = null) : base(message, innerException)
    {
    }

    /// <summary>
    /// Repository exceptions pass unchanged; a missing storage object means there is no such
    /// artifact; anything else is wrapped.
    /// </summary>
    public static RepositoryException Wrap(Exception exception) => exception switch
    {
        RepositoryException repositoryException => repositoryException,
        FileNotFoundException or DirectoryNotFoundException => new RepositoryNoSuchArtifactException(exception.Message, exception),
        _ => new RepositoryException(exception.Message, exception)
    };
}
