// Stand-in for the host IDE platform: path helpers that accept long paths.
using System.IO;

namespace _3S.ElreVia.Utilities
{
    public static class LongPath
    {
        public static string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }
    }
}
