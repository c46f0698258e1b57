// Stand-in for the host IDE platform: the engine, tenth version.

namespace _3S.ElreVia.Core
{
    public interface IEngine10 : IEngine9, IEngine3
    {
    }
}
