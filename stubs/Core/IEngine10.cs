// Stand-in for the host IDE platform: the engine, tenth version (temporary files).
using _3S.ElreVia.Core.Engine;

namespace _3S.ElreVia.Core
{
    public interface IEngine10 : IEngine9, IEngine3
    {
        ITemporaryFileService TemporaryFileService { get; }
    }
}
