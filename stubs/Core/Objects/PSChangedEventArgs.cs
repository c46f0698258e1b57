// Stand-in for the host IDE platform: a change of the project structure.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class PSChangedEventArgs : EventArgs
    {
        public PSChangedEventArgs(IPSChange[] changes)
        {
            Changes = changes;
        }

        public IPSChange[] Changes { get; }
    }
}
