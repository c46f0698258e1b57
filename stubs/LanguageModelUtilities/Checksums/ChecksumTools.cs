// Stand-in for the host IDE platform: checksums of object contents: the object is written by an archive
// writer and the 64-bit checksum is taken over the written bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using _3S.ElreVia.Host;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.LanguageModelUtilities.Checksums
{
    public static class ChecksumTools
    {
        public static class ObjectContentChecksum
        {
            public static long CalculateObjectChecksum(object obj, IArchiveWriter writer, ICollection<string> ignoredTags)
            {
                if (!(obj is IArchivable))
                {
                    return 0;
                }
                using (var stream = new MemoryStream())
                using (SHA1 sha1 = SHA1.Create())
                {
                    if (writer is HostBinaryArchiveWriter binaryWriter)
                    {
                        binaryWriter.IgnoredTags = ignoredTags;
                    }
                    writer.Initialize(stream);
                    writer.Save(obj);
                    return BitConverter.ToInt64(sha1.ComputeHash(stream.ToArray()), 0);
                }
            }
        }
    }
}
