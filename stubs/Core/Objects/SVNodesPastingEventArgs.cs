// Stand-in for the host IDE platform: asks whether nodes are pasted into a structured view.
using System;
using System.Collections;
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Objects
{
    public class SVNodesPastingEventArgs : EventArgs
    {
        public SVNodesPastingEventArgs(Guid selectedNodeGuid, IEnumerable<IPastedObject> objectsToPaste)
        {
            SelectedNodeGuid = selectedNodeGuid;
            ObjectsToPaste = new ArrayList(new List<IPastedObject>(objectsToPaste));
        }

        public Guid SelectedNodeGuid { get; }

        public ArrayList ObjectsToPaste { get; }
    }
}
