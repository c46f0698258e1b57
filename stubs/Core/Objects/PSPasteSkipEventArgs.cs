// Stand-in for the host IDE platform: a pasted object was skipped.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class PSPasteSkipEventArgs : EventArgs
    {
    }
}
