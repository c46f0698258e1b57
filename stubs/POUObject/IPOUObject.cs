// Stand-in for the host IDE platform: a program organisation unit: declaration and implementation.
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ImplementationObject;
using _3S.ElreVia.VarDeclObject;

namespace _3S.ElreVia.POUObject
{
    public interface IPOUObject : IObject
    {
        IVarDeclObject Interface { get; }
        IImplementationObject Implementation { get; set; }
    }
}
