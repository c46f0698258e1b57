using System.IO.Abstractions;

namespace Deployment.Common;

/// <summary>
/// Keeps its content in memory up to a threshold, then moves it to a temporary file.
/// </summary>
public sealed class TemporaryStream(IFileSystem fileSystem, int memoryThreshold = 1048576, bool deleteOnClose = true)
    : Stream, IAsyncDisposable
{
    private Stream _inner = new MemoryStream();
    private string _path;

    public override bool CanRead => true;
    public override bool CanSeek => true;
    public override bool CanWrite => true;
    public override long Length => _inner.Length;

    public override long Position
    {
        get => _inner.Position;
        set => _inner.Position = value;
    }

    public override void Flush() => _inner.Flush();
    public override int Read(byte[] buffer, int offset, int count) => _inner.Read(buffer, offset, count);
    public override long Seek(long offset, SeekOrigin origin) => _inner.Seek(offset, origin);

    public override void SetLength(long value)
    {
        SpillIfNeeded(value);
        _inner.SetLength(value);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        // Checks where this write ends, not the current length: writing 10 bytes at position
        // 1048570 with the default threshold of 1048576 spills first.
        SpillIfNeeded(_inner.Position + count);
        _inner.Write(buffer, offset, count);
    }

    private void SpillIfNeeded(long length)
    {
        // Spills at most once; after that the file is used even if the length drops below the
        // threshold again.
        if (_path is not null || length <= memoryThreshold)
        {
            return;
        }

        _path = fileSystem.Path.GetTempFileName();
        var file = fileSystem.File.Open(_path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
        // The position carries over to the file, so the pending write lands where the caller
        // expects.
        var position = _inner.Position;
        _inner.Position = 0;
        _inner.CopyTo(file);
        file.Position = position;
        _inner.Dispose();
        _inner = file;
    }

    public byte[] ToArray()
    {
        using var reader = OpenRead();
        var bytes = new byte[reader.Length];
        reader.Read(bytes, 0, bytes.Length);
        return bytes;
    }

    /// <summary>
    /// Opens an independent read-only stream over the whole content, so several readers can use
    /// the content at once while this stream keeps its own position.
    /// </summary>
    public Stream OpenRead()
    {
        _inner.Flush();
        // The memory view shares the buffer without copying and is limited to the current length.
        // The file is reopened with FileShare.ReadWrite so it can coexist with this stream's own
        // handle.
        return _path is null
            ? new MemoryStream(((MemoryStream)_inner).GetBuffer(), 0, (int)_inner.Length, false)
            : fileSystem.File.Open(_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _inner.Dispose();
            if (_path is not null && deleteOnClose)
            {
                fileSystem.File.Delete(_path);
            }
        }

        base.Dispose(disposing);
    }

    public ValueTask DisposeAsync()
    {
        Dispose();
        return default;
    }
}
