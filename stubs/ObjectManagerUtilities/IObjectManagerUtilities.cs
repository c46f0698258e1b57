// Stand-in for the host IDE platform: searches over the object tree of a project.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ObjectManagerUtilities
{
    public interface IObjectManagerUtilities
    {
        IMetaObjectStub FindOwningObject(int nProjectHandle, Guid objectGuid, Type ownerType);

        IList<IObject> GetAllObjects(int nProjectHandle, Type objectType, Guid parentObjectGuid);
    }
}
