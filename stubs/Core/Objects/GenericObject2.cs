// Stand-in for the host IDE platform: the second generation of the stored-object base class.

namespace _3S.ElreVia.Core.Objects
{
    public abstract class GenericObject2 : GenericObject
    {
    }
}
