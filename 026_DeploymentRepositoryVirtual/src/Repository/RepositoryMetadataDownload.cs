using Deployment.Common;

namespace Deployment.Repository;

/// <summary>
/// Constructors are private; build only through the two factories.
/// </summary>
public sealed class RepositoryMetadataDownload : RepositoryDownloadBase
{
    private RepositoryMetadataDownload(TemporaryStream content, string etag) : base(content, etag)
    {
    }

    private RepositoryMetadataDownload(Uri uri, string etag) : base(uri, etag)
    {
    }

    /// <summary>
    /// The stream is copied before this returns, so the caller may dispose it afterward.
    /// </summary>
    public static async Task<RepositoryMetadataDownload> CreateFromStreamAsync(Stream stream, string etag, AsyncContext ctx) =>
        new(await CopyAsync(stream, ctx), etag);

    public static RepositoryMetadataDownload CreateFromUri(Uri uri, string etag) => new(uri, etag);
}
