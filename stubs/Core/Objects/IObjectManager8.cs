// Stand-in for the host IDE platform: the object manager, eighth version.

namespace _3S.ElreVia.Core.Objects
{
    public interface IObjectManager8 : IObjectManager6
    {
        IProjectStructure2 GetProjectStructure(int nProjectHandle);
    }
}
