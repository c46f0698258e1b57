// Stand-in for the host IDE platform: gives the main window of the moment as an owner for dialogs.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    public class HostWinFormWrapperProxy : IWinFormWrapperProxy
    {
        public IWinFormWrapper FrameForm => SystemInstances.FrameForm == null ? null : new Wrapper(SystemInstances.FrameForm.Handle);

        private class Wrapper : IWinFormWrapper
        {
            public Wrapper(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
    }
}
