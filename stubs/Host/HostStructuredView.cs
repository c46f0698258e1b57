// Stand-in for the host IDE platform: the navigator tree of a project: the object tree held by the object manager.
using System;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostStructuredView : IStructuredView
    {
        private readonly HostObjectManager objectManager;
        private readonly int projectHandle;

        internal HostStructuredView(HostObjectManager objectManager, int nProjectHandle)
        {
            this.objectManager = objectManager;
            projectHandle = nProjectHandle;
        }

        public ISVNode GetNode(Guid objectGuid)
        {
            return objectManager.ExistsObject(projectHandle, objectGuid) ? new HostSVNode(objectManager, projectHandle, objectGuid) : null;
        }
    }
}
