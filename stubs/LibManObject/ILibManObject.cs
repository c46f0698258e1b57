// Stand-in for the host IDE platform: the library manager object of a project.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.LibManObject
{
    public interface ILibManObject : IObject
    {
        ILibManItem[] GetAllLibraries(bool bIncludeIndirect);
    }
}
