// Stand-in for the host IDE platform: the input assistant; its dialog is not rebuilt, so no entry is ever chosen.
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.InputAssistant;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{d2f02edb-8505-46aa-a9fa-c12b12910f74}")]
    public class HostInputAssistantService : IInputAssistantService
    {
        public string Invoke(IInputAssistantCategory[] categories, object initialCategory, object stInitialText, object filter, object selection, object context, int nProjectHandle, Guid objectGuid, IWin32Window owner)
        {
            return null;
        }
    }
}
