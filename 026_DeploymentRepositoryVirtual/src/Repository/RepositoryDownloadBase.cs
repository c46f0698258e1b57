using System.Net.Http;
using System.IO.Abstractions;
using Deployment.Common;

namespace Deployment.Repository;

/// <summary>
/// A downloaded artifact part: either its content, kept in a temporary stream that each
/// OpenStream reads from the start, or the address it can be read from.
/// </summary>
public abstract class RepositoryDownloadBase : IDisposable
{
    private static readonly HttpClient s_httpClient = new();
    private readonly TemporaryStream _content;

    protected RepositoryDownloadBase(TemporaryStream content, string etag)
    {
        _content = content;
        ETag = etag;
    }

    protected RepositoryDownloadBase(Uri uri, string etag)
    {
        Uri = uri ?? throw new ArgumentNullException(nameof(uri));
        ETag = etag;
    }

    public string ETag { get; }

    /// <summary>
    /// Set when the download was redirected to an address instead of carrying the content.
    /// </summary>
    public Uri Uri { get; }

    public Stream OpenStream()
    {
        if (_content is not null)
            return _content.OpenRead();
        return Uri.IsFile ? File.OpenRead(Uri.LocalPath) : s_httpClient.GetStreamAsync(Uri).GetAwaiter().GetResult();
    }

    protected static async Task<TemporaryStream> CopyAsync(Stream stream, AsyncContext ctx)
    {
        var content = new TemporaryStream(new FileSystem());
        var buffer = new byte[81920];
        long total = 0;
        int read;
        while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, ctx.CancellationToken)) > 0)
        {
            await content.WriteAsync(buffer, 0, read, ctx.CancellationToken);
            total += read;
            ctx.Progress?.Report(new RepositoryProgressInfo(total));
        }
        content.Position = 0;
        return content;
    }

    public void Dispose() => _content?.Dispose();
}
