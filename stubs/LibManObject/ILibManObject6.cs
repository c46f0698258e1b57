// Stand-in for the host IDE platform: the library manager object, sixth version: its library tree.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.LibManObject
{
    public interface ILibManObject6 : ILibManObject
    {
        ILibManItem Find(Guid id);

        IEnumerable<ILibManNode> GetLibraryHierarchy();
    }
}
