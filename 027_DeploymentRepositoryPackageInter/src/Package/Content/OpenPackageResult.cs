namespace Deployment.Repository.Package.Content;

/// <summary>
/// A package taken out of a content download; disposing it closes the package stream.
/// </summary>
public sealed class OpenPackageResult : IDisposable
{
    public OpenPackageResult(Stream stream, string name)
    {
        Stream = stream;
        Name = name;
    }

    public Stream Stream { get; }

    /// <summary>
    /// The package's file name.
    /// </summary>
    public string Name { get; }

    public void Dispose() => Stream.Dispose();
}
