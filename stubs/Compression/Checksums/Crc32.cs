// Stand-in for the host IDE platform: a CRC-32 checksum that is updated block by block; the
// System.IO.Hashing package computes it.

namespace _3S.ElreVia.Compression.Checksums
{
    public class Crc32
    {
        private readonly System.IO.Hashing.Crc32 crc = new System.IO.Hashing.Crc32();

        public long Value => crc.GetCurrentHashAsUInt32();

        public void Update(byte[] buffer)
        {
            crc.Append(buffer);
        }
    }
}
