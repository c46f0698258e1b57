// Stand-in for the host IDE platform: opens the input assistant and returns the chosen entry.
using System;
using System.Windows.Forms;

namespace _3S.ElreVia.InputAssistant
{
    public interface IInputAssistantService
    {
        string Invoke(IInputAssistantCategory[] categories, object initialCategory, object stInitialText, object filter, object selection, object context, int nProjectHandle, Guid objectGuid, IWin32Window owner);
    }
}
