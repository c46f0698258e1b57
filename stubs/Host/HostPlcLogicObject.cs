// Stand-in for the host IDE platform: the Plc Logic of a programmable device; its application is its sub-object.
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.PlcLogicObject;

namespace _3S.ElreVia.Host
{
    public class HostPlcLogicObject : IPlcLogicObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => false;
    }
}
