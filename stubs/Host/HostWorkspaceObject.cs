// Stand-in for the host IDE platform: a project's workspace object held in memory.
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.WorkspaceObject;

namespace _3S.ElreVia.Host
{
    public class HostWorkspaceObject : IWorkspaceObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => false;

        public byte[] OptionData { get; set; }
    }
}
