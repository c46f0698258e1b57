// Stand-in for the host IDE platform: reads an object back from an archive stream.
using System.IO;

namespace _3S.ElreVia.Core.Objects
{
    public interface IArchiveReader
    {
        void Initialize(Stream stream);

        object Load();
    }
}
