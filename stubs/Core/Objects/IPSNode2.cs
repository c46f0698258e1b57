// Stand-in for the host IDE platform: a project-structure node that takes objects pasted from an object stream.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IPSNode2 : IPSNode
    {
        void PasteFromStream(IPSObjectStream stream, EventHandler prePaste, EventHandler<PSPasteConflictEventArgs> conflict, EventHandler<PSPasteSkipEventArgs> skipped);
    }
}
