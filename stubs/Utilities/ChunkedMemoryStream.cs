// Stand-in for the host IDE platform: a memory stream whose content can be read after it is closed.
using System.IO;

namespace _3S.ElreVia.Utilities
{
    public class ChunkedMemoryStream : MemoryStream
    {
        public ChunkedMemoryStream()
        {
        }

        public ChunkedMemoryStream(byte[] data)
        {
            Write(data, 0, data.Length);
            Position = 0;
        }
    }
}
