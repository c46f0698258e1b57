// Stand-in for the host IDE platform: a folder object of a project.
using System;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostFolderObject : IFolderObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;

        public Guid StructuredViewGuid { get; set; }
    }
}
