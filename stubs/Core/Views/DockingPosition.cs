// Stand-in for the host IDE platform: where a view docks in the frame.
using System;

namespace _3S.ElreVia.Core.Views
{
    [Flags]
    public enum DockingPosition
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        Float = 16,
        Document = 32,
    }
}
