// Stand-in for the host IDE platform: intercepts copy, paste and drag-and-drop in structured views.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface ISVInterceptionProvider4
    {
        event EventHandler<SVNodesCopyingEventArgs> SVNodesCopyingInterception;

        event EventHandler<SVNodesPastingEventArgs> SVNodesPastingInterception;

        event EventHandler<SVNodesDragDropEventArgs> SVNodesDragDropInterception;
    }
}
