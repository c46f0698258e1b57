// Stand-in for the host IDE platform: a global variable list: its declaration text.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.GVLObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{8DAFC689-6BD5-45A6-9C86-64DE3CBC9D22}")]
    public class HostGVLObject : IGVLObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;

        public object Interface { get; } = new HostTextVarDeclObject();
    }
}
