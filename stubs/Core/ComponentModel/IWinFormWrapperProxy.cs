// Stand-in for the host IDE platform: gives the main window at the time of the call.
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Core.ComponentModel
{
    public interface IWinFormWrapperProxy
    {
        IWinFormWrapper FrameForm { get; }
    }
}
