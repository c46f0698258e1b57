namespace Deployment.Repository.Package.Metadata;

public class PackageFile
{
    /// <summary>
    /// The entry of the package.
    /// </summary>
    public string Path { get; set; }
}
