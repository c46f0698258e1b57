using Deployment.Common;

namespace Deployment.Repository;

/// <summary>
/// Constructors are private; build only through the two factories.
/// </summary>
public sealed class RepositoryContentDownload : RepositoryDownloadBase
{
    private RepositoryContentDownload(TemporaryStream content, string etag) : base(content, etag)
    {
    }

    private RepositoryContentDownload(Uri uri, string etag) : base(uri, etag)
    {
    }

    /// <summary>
    /// The stream is copied before this returns, so the caller may dispose it afterward.
    /// </summary>
    public static async Task<RepositoryContentDownload> CreateFromStreamAsync(Stream stream, string etag, AsyncContext ctx) =>
        new(await CopyAsync(stream, ctx), etag);

    public static RepositoryContentDownload CreateFromUri(Uri uri, string etag) => new(uri, etag);
}
