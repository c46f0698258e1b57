// Stand-in for the host IDE platform: the project structure of one project: each object added, changed or removed is one change and one transaction; the stand-in cannot serialise objects, so it writes and reads no project archive.
using System;
using System.IO;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostProjectStructure : IProjectStructure6
    {
        private readonly HostObjectManager objectManager;
        private readonly int nProjectHandle;

        internal HostProjectStructure(HostObjectManager objectManager, int nProjectHandle)
        {
            this.objectManager = objectManager;
            this.nProjectHandle = nProjectHandle;
        }

        public event EventHandler<PSChangedEventArgs> Changed;

        public event EventHandler<PSChangedEventArgs> TransactionCompleted;

        public IPSNode FindNode(Guid objectGuid, bool bRecursive)
        {
            return objectManager.ExistsObject(nProjectHandle, objectGuid) ? objectManager.GetNode(nProjectHandle, objectGuid) : null;
        }

        public void CopyToStream(IPSNode[] nodes, Stream stream, Guid archiveWriterGuid, bool bRecursive, object context)
        {
            throw new NotSupportedException("The stand-in cannot serialise objects to a project archive.");
        }

        public IPSObjectStream CreateObjectStream()
        {
            return new HostPSObjectStream();
        }

        internal void RaiseChange(PSChangeAction action, IPSNode node)
        {
            var e = new PSChangedEventArgs(new IPSChange[] { new HostPSChange(action, node) });
            Changed?.Invoke(this, e);
            TransactionCompleted?.Invoke(this, e);
        }
    }
}
