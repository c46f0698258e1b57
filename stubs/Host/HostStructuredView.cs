// Stand-in for the host IDE platform: the navigator tree of a project: the object tree held by the object manager; one per project, so that those listening to its node events hear each node that is added (a listener's failure is reported and the node stays).
using System;
using System.Linq;
using _3S.ElreVia.Core;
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

        // The node is in its folder at once, so both events are told together; the node stays
        // added when a listener fails, and the failure is reported.
        internal void RaiseNodeAdded(ISVNode node)
        {
            var listeners = (NodeAdded?.GetInvocationList() ?? new Delegate[0]).Concat(NodeAddedAndFolderSet?.GetInvocationList() ?? new Delegate[0]);
            foreach (EventHandler<SVNodeEventArgs> listener in listeners.ToList())
            {
                try
                {
                    listener(this, new SVNodeEventArgs(node));
                }
                catch (Exception exception)
                {
                    SystemInstances.MessageService.Error(exception.Message);
                }
            }
        }
    }
}
