namespace Deployment.Storage;

public interface IStorage
{
    Task CreateObjectAsync(string name, Stream content, CancellationToken cancellationToken);
}
