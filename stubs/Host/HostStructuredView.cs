// Stand-in for the host IDE platform: the navigator tree of a project: the object tree held by the object manager; one per project, so that those listening to its node events hear each node that is added.
using System;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostStructuredView : IStructuredView6
    {
        private readonly HostObjectManager objectManager;
        private readonly int projectHandle;

        internal HostStructuredView(HostObjectManager objectManager, int nProjectHandle)
        {
            this.objectManager = objectManager;
            projectHandle = nProjectHandle;
        }

        public event EventHandler<SVNodeAddingEventArgs> NodeAdding;

        public event EventHandler<SVNodeEventArgs> NodeAdded;

        public event EventHandler<SVNodeEventArgs> NodeAddedAndFolderSet;

        public ISVNode GetNode(Guid objectGuid)
        {
            return objectManager.ExistsObject(projectHandle, objectGuid) ? new HostSVNode(objectManager, projectHandle, objectGuid) : null;
        }

        internal void RaiseNodeAdding(SVNodeAddingEventArgs e)
        {
            NodeAdding?.Invoke(this, e);
        }

        // The node is in its folder at once, so both events are told together.
        internal void RaiseNodeAdded(ISVNode node)
        {
            NodeAdded?.Invoke(this, new SVNodeEventArgs(node));
            NodeAddedAndFolderSet?.Invoke(this, new SVNodeEventArgs(node));
        }
    }
}
