// Stand-in for the host IDE platform: a program organisation unit: its declaration text and its implementation.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ImplementationObject;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.VarDeclObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{6f9dac99-8de1-4efc-8465-68ac443b7d08}")]
    public class HostPOUObject : IPOUObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;

        public IVarDeclObject Interface { get; } = new HostTextVarDeclObject();

        public IImplementationObject Implementation { get; set; }
    }
}
