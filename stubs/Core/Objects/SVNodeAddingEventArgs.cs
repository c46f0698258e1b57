// Stand-in for the host IDE platform: asks whether a node is added to a structured view.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class SVNodeAddingEventArgs : EventArgs
    {
        public SVNodeAddingEventArgs(int nProjectHandle, Guid parentFolderObjectGuid, IObject obj, string stName)
        {
            ProjectHandle = nProjectHandle;
            ParentFolderObjectGuid = parentFolderObjectGuid;
            Object = obj;
            Name = stName;
        }

        public int ProjectHandle { get; }

        public Guid ParentFolderObjectGuid { get; }

        public IObject Object { get; }

        public string Name { get; }

        public Exception CancelException { get; private set; }

        public void Cancel(Exception reason)
        {
            if (CancelException == null)
                CancelException = reason;
        }
    }
}
