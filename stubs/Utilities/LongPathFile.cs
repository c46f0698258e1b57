// Stand-in for the host IDE platform: file helpers that accept long paths.
using System.IO;

namespace _3S.ElreVia.Utilities
{
    public static class LongPathFile
    {
        public static bool Exists(string stPath)
        {
            return File.Exists(stPath);
        }

        public static Stream Open(string stPath, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
        {
            return new FileStream(stPath, mode, access, share, bufferSize, options);
        }
    }
}
