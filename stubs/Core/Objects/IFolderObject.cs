// Stand-in for the host IDE platform: a folder object of a project.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IFolderObject : IObject
    {
        Guid StructuredViewGuid { get; }
    }
}
