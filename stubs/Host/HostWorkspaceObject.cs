// Stand-in for the host IDE platform: a project's workspace object held in memory (every project has one, hidden, under a fixed Guid).
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.WorkspaceObject;

namespace _3S.ElreVia.Host
{
    public class HostWorkspaceObject : IWorkspaceObject, IHiddenObject
    {
        public static readonly System.Guid WorkspaceObjectGuid = new System.Guid("{9C90D436-9CA9-4C05-A1D4-9B852D55A3B1}");

        public IMetaObject MetaObject { get; set; }

        public bool CanRename => false;

        public byte[] OptionData { get; set; }
    }
}
