// Stand-in for the host IDE platform: an object type whose factory is chosen by the object.

namespace _3S.ElreVia.Core.Objects
{
    public interface IObjectFactoryResolver
    {
        IObjectFactory ObjectFactory { get; }
    }
}
