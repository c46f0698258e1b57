// Stand-in for the host IDE platform: the library manager object, ninth version.

namespace _3S.ElreVia.LibManObject
{
    public interface ILibManObject9 : ILibManObject5
    {
        ILibManItem[] GetAllLibraries(bool bRecursive);
        void Remove(ILibManItem item);
        System.Collections.Generic.IEnumerable<ILibManNode> GetLibraryHierarchyCompact();
    }
}
