// Stand-in for the host IDE platform: helpers that find an object's device and application, and copy streams.
using System;
using System.IO;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.ApplicationObject;

namespace _3S.ElreVia.Utilities
{
    public static class ObjectUtilities
    {
        public static Guid GetDeviceGuid(int nProjectHandle, Guid objectGuid)
        {
            return FindOwner(nProjectHandle, objectGuid, typeof(IDeviceObject));
        }

        public static Guid GetApplicationGuidOfObject(int nProjectHandle, Guid objectGuid)
        {
            return FindOwner(nProjectHandle, objectGuid, typeof(IApplicationObject));
        }

        public static void CopyStream(Stream source, Stream destination)
        {
            source.CopyTo(destination);
        }

        private static Guid FindOwner(int nProjectHandle, Guid objectGuid, Type ownerType)
        {
            IObjectManager objectManager = SystemInstances.ObjectMgr;
            while (objectGuid != Guid.Empty && objectManager.ExistsObject(nProjectHandle, objectGuid))
            {
                IMetaObjectStub mos = objectManager.GetMetaObjectStub(nProjectHandle, objectGuid);
                if (mos.ObjectType != null && ownerType.IsAssignableFrom(mos.ObjectType))
                    return objectGuid;
                objectGuid = mos.ParentObjectGuid;
            }
            return Guid.Empty;
        }
    }
}
