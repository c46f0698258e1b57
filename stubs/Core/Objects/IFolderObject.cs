// Stand-in for the host IDE platform: a folder object of a project.

namespace _3S.ElreVia.Core.Objects
{
    public interface IFolderObject : IObject
    {
    }
}
