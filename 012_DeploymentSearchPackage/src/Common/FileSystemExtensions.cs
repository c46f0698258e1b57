using System.IO.Abstractions;

namespace Deployment.Common;

/// <summary>
/// File-system calls the package crawler makes in the form newer frameworks offer.
/// </summary>
public static class FileSystemExtensions
{
    /// <summary>
    /// Deletes the folder with all it holds; a folder that is not there is no error.
    /// </summary>
    public static void SafeDirectoryDelete(this IFileSystem fileSystem, string path)
    {
        if (fileSystem.Directory.Exists(path))
            fileSystem.Directory.Delete(path, true);
    }

    /// <summary>
    /// Joins two paths with one separator, whether or not the second starts with one.
    /// </summary>
    public static string Join(this IPath path, string path1, string path2) =>
        path1.Length == 0 ? path2
        : path2.Length == 0 ? path1
        : path1.TrimEnd(path.DirectorySeparatorChar, path.AltDirectorySeparatorChar) + path.DirectorySeparatorChar + path2.TrimStart(path.DirectorySeparatorChar, path.AltDirectorySeparatorChar);

    public static FileSystemStream Create(this IFileStreamFactory fileStream, string path, FileMode mode) => fileStream.New(path, mode);
}
