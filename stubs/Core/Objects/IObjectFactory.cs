// Stand-in for the host IDE platform: a factory that creates new project objects.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IObjectFactory
    {
        IObject Create(params string[] arguments);
        void ObjectCreated(int nProjectHandle, Guid objectGuid);

        Guid Namespace { get; }
        string Name { get; }
        Type ObjectType { get; }
    }
}
