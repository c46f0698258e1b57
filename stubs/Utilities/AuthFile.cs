// Stand-in for the host IDE platform: file operations checked against the user's rights.
using System.IO;

namespace _3S.ElreVia.Utilities
{
    public static class AuthFile
    {
        public static bool Exists(string stPath)
        {
            return File.Exists(stPath);
        }

        public static void Copy(string stSource, string stDestination, bool bOverwrite)
        {
            File.Copy(stSource, stDestination, bOverwrite);
        }

        public static FileAttributes GetAttributes(string stPath)
        {
            return File.GetAttributes(stPath);
        }

        public static void Delete(string stPath)
        {
            File.Delete(stPath);
        }

        public static AuthFileStream Create(string stPath)
        {
            return new AuthFileStream(stPath, FileMode.Create, FileAccess.Write);
        }

        public static AuthFileStream OpenWrite(string stPath)
        {
            return new AuthFileStream(stPath, FileMode.Create, FileAccess.Write);
        }

        public static AuthFileStream OpenRead(string stPath)
        {
            return new AuthFileStream(stPath, FileMode.Open, FileAccess.Read);
        }

        public static void SetAttributes(string stPath, FileAttributes attributes)
        {
            File.SetAttributes(stPath, attributes);
        }
    }
}
