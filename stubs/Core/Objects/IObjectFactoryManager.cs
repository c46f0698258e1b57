// Stand-in for the host IDE platform: the registered object factories.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IObjectFactoryManager
    {
        IObjectFactory GetFactory(Guid factoryGuid);

        IObjectFactory[] GetFactories(Type objectType);
    }
}
