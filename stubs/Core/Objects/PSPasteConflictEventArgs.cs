// Stand-in for the host IDE platform: a pasted object conflicts with one in the project.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class PSPasteConflictEventArgs : EventArgs
    {
    }
}
