// Stand-in for the host IDE platform: a file stream checked against the user's rights.
using System.IO;

namespace _3S.ElreVia.Utilities
{
    public class AuthFileStream : FileStream
    {
        public AuthFileStream(string stPath, FileMode mode)
            : base(stPath, mode)
        {
        }

        public AuthFileStream(string stPath, FileMode mode, FileAccess access)
            : base(stPath, mode, access, FileShare.Read)
        {
        }
    }
}
