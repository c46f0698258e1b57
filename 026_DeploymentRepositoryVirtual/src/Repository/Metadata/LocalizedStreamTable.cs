using System.Globalization;
using System.IO.Abstractions;
using System.IO.Compression;
using Deployment.Common;

namespace Deployment.Repository.Metadata;

/// <summary>
/// One document in several cultures, read from entries of an archive that the table owns and
/// closes when disposed.
/// </summary>
public sealed class LocalizedStreamTable : IDisposable
{
    private readonly ZipArchive _archive;
    private readonly LocalizedStringTable _paths;
    private readonly IFileSystem _fileSystem;

    public LocalizedStreamTable(ZipArchive archive, LocalizedStringTable paths, IFileSystem fileSystem)
    {
        _archive = archive ?? throw new ArgumentNullException(nameof(archive));
        _paths = paths ?? throw new ArgumentNullException(nameof(paths));
        _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
    }

    public IEnumerable<CultureInfo> Cultures => _paths.Cultures;

    /// <summary>
    /// A stream of its own holding the document of the culture, of its nearest parent, else the
    /// neutral one.
    /// </summary>
    public Stream GetStream(CultureInfo culture)
    {
        var path = _paths.Get(culture);
        var entry = _archive.GetEntry(path) ?? _archive.GetEntry(path.Replace('\\', '/'))
            ?? throw new FileNotFoundException($"'{path}' is not in the archive.", path);
        var stream = new TemporaryStream(_fileSystem);
        using (var entryStream = entry.Open())
            entryStream.CopyTo(stream);
        stream.Position = 0;
        return stream;
    }

    public void Dispose() => _archive.Dispose();
}
