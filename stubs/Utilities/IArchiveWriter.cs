// Stand-in for the host IDE platform: writes objects into an archive stream.
using System.IO;

namespace _3S.ElreVia.Utilities
{
    public interface IArchiveWriter
    {
        void Initialize(Stream stream);

        void Save(object value);

        void Write(string stTag, object value);
    }
}
