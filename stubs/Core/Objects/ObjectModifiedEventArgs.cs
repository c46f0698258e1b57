// Stand-in for the host IDE platform: tells that an object was written back.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class ObjectModifiedEventArgs : ObjectEventArgs
    {
        public ObjectModifiedEventArgs(int nProjectHandle, Guid objectGuid, object editor)
            : base(nProjectHandle, objectGuid)
        {
            Editor = editor;
        }

        public object Editor { get; }
    }
}
