// Stand-in for the host IDE platform: the frame with the view-opening event.
using System;

namespace _3S.ElreVia.Core.Views
{
    public interface IFrame4 : IFrame
    {
        event EventHandler<ViewCancelEventArgs> ViewOpening;
    }
}
