// Stand-in for the host IDE platform: asks whether nodes of a structured view are copied.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Objects
{
    public class SVNodesCopyingEventArgs : EventArgs
    {
        public SVNodesCopyingEventArgs(IEnumerable<Guid> objectsToCopy)
        {
            ObjectsToCopy = new List<Guid>(objectsToCopy);
        }

        public IList<Guid> ObjectsToCopy { get; }
    }
}
