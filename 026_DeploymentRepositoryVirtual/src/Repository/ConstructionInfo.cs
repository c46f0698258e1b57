namespace Deployment.Repository;

/// <summary>
/// How to make a download of one kind, from a stream or from an address.
/// </summary>
public sealed class ConstructionInfo<TDownload>
    where TDownload : RepositoryDownloadBase
{
    public Func<Stream, string, AsyncContext, Task<TDownload>> DownloadFromStreamCtor { get; set; }

    public Func<Uri, string, TDownload> DownloadFromUriCtor { get; set; }

    public bool AllowRedirection { get; set; }
}
