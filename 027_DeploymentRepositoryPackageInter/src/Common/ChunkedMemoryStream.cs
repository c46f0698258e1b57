namespace Deployment.Common;

/// <summary>
/// A stream in memory that grows by fixed chunks instead of copying one ever larger array.
/// </summary>
public sealed class ChunkedMemoryStream : Stream
{
    /// <summary>
    /// Position p lies in chunk p / 65536 at offset p % 65536. Example: 70000 is chunk 1, offset
    /// 4464.
    /// </summary>
    private const int ChunkSize = 65536;
    private readonly List<byte[]> _chunks = [];
    private long _length;
    private long _position;

    public override bool CanRead => true;
    public override bool CanSeek => true;
    public override bool CanWrite => true;
    public override long Length => _length;

    public override long Position
    {
        get => _position;
        // A position past the end is allowed. A write there leaves a gap that reads as zeros,
        // because new chunks start zeroed.
        set => _position = value >= 0 ? value : throw new ArgumentOutOfRangeException(nameof(value));
    }

    public override void Flush()
    {
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        // At or past the end this reads 0 bytes.
        var read = (int)Math.Max(0, Math.Min(count, _length - _position));
        for (var done = 0; done < read;)
        {
            var inChunk = (int)(_position % ChunkSize);
            var part = Math.Min(read - done, ChunkSize - inChunk);
            Buffer.BlockCopy(_chunks[(int)(_position / ChunkSize)], inChunk, buffer, offset + done, part);
            done += part;
            _position += part;
        }
        return read;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        // All chunks up to the end of the write exist before copying starts.
        SetCapacity(_position + count);
        for (var done = 0; done < count;)
        {
            var inChunk = (int)(_position % ChunkSize);
            var part = Math.Min(count - done, ChunkSize - inChunk);
            Buffer.BlockCopy(buffer, offset + done, _chunks[(int)(_position / ChunkSize)], inChunk, part);
            done += part;
            _position += part;
        }
        // Writing inside the stream never shortens it.
        _length = Math.Max(_length, _position);
    }

    public override long Seek(long offset, SeekOrigin origin) =>
        Position = origin switch
        {
            SeekOrigin.Begin => offset,
            SeekOrigin.Current => _position + offset,
            _ => _length + offset
        };

    public override void SetLength(long value)
    {
        // Shrinking keeps the chunks.
        SetCapacity(value);
        _length = value;
    }

    private void SetCapacity(long length)
    {
        // The product is a long, so it does not overflow at 32768 chunks (2 GiB).
        while ((long)_chunks.Count * ChunkSize < length)
            _chunks.Add(new byte[ChunkSize]);
    }
}
