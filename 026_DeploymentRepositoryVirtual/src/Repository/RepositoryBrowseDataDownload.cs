using Deployment.Common;

namespace Deployment.Repository;

/// <summary>
/// Constructors are private; build only through the two factories.
/// </summary>
public sealed class RepositoryBrowseDataDownload : RepositoryDownloadBase
{
    private RepositoryBrowseDataDownload(TemporaryStream content, string etag) : base(content, etag)
    {
    }

    private RepositoryBrowseDataDownload(Uri uri, string etag) : base(uri, etag)
    {
    }

    /// <summary>
    /// The stream is copied before this returns, so the caller may dispose it afterward.
    /// </summary>
    public static async Task<RepositoryBrowseDataDownload> CreateFromStreamAsync(Stream stream, string etag, AsyncContext ctx) =>
        new(await CopyAsync(stream, ctx), etag);

    public static RepositoryBrowseDataDownload CreateFromUri(Uri uri, string etag) => new(uri, etag);
}
