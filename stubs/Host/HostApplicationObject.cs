// Stand-in for the host IDE platform: an application object; its GVLs, POUs and task configuration are its sub-objects.
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{FE634E0E-A750-47F9-BAD8-5D8CB59BBB7A}")]
    public class HostApplicationObject : IApplicationObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;
    }
}
