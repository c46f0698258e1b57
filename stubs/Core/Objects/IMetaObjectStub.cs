// Stand-in for the host IDE platform: what the object manager tells of one object without loading it.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IMetaObjectStub
    {
        int ProjectHandle { get; }

        Guid ObjectGuid { get; }

        Guid ParentObjectGuid { get; }

        string Name { get; }

        Type ObjectType { get; }

        Type[] EmbeddedObjectTypes { get; }

        Guid[] SubObjectGuids { get; }

        object GetProperty(Guid propertyGuid);
    }
}
