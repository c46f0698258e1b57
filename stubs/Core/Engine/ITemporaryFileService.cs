// Stand-in for the host IDE platform: hands out paths of temporary files.

namespace _3S.ElreVia.Core.Engine
{
    public interface ITemporaryFileService
    {
        string GetTempFile(string stName);
    }
}
