// Stand-in for the signed-zip library's archive helpers (namespace as the package reader names
// it): finding an entry whatever its separators and case.
using System;
using System.IO.Compression;
using System.Linq;

namespace CODESYS.AuthZipArchive
{
    public static class ZipArchiveExtensions
    {
        /// <summary>
        /// The entry of that name, compared with '/' for '\' and ignoring case; null when there is none.
        /// </summary>
        public static ZipArchiveEntry SafeGetEntry(this ZipArchive archive, string entryName)
        {
            if (entryName == null)
                return null;
            var name = entryName.Replace('\\', '/');
            return archive.GetEntry(name)
                ?? archive.Entries.FirstOrDefault(e => string.Equals(e.FullName.Replace('\\', '/'), name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
