// Stand-in for the host IDE platform: asks whether an object is renamed.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class ObjectRenamingEventArgs : ObjectCancelEventArgs
    {
        public ObjectRenamingEventArgs(int nProjectHandle, Guid objectGuid, string stNewName)
            : base(nProjectHandle, objectGuid)
        {
            NewName = stNewName;
        }

        public string NewName { get; }
    }
}
