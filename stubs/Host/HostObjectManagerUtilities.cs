// Stand-in for the host IDE platform: searches over the object tree of a project held by the object manager:
// the nearest owner of a type above an object, and the objects of a type below one.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ObjectManagerUtilities;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{9E2A4C71-5B3D-4F86-A0C2-7D18E5B94F30}")]
    public class HostObjectManagerUtilities : IObjectManagerUtilities
    {
        public IMetaObjectStub FindOwningObject(int nProjectHandle, Guid objectGuid, Type ownerType)
        {
            IObjectManager objectManager = SystemInstances.ObjectMgr;
            for (Guid guid = objectGuid; guid != Guid.Empty && objectManager.ExistsObject(nProjectHandle, guid); )
            {
                IMetaObjectStub stub = objectManager.GetMetaObjectStub(nProjectHandle, guid);
                if (guid != objectGuid && ownerType.IsAssignableFrom(stub.ObjectType))
                {
                    return stub;
                }
                guid = stub.ParentObjectGuid;
            }
            return null;
        }

        public IList<IObject> GetAllObjects(int nProjectHandle, Type objectType, Guid parentObjectGuid)
        {
            return SystemInstances.ObjectMgr.GetAllObjectsOfApplication(nProjectHandle, objectType, parentObjectGuid, false);
        }
    }
}
