// Stand-in for the host IDE platform: View > Start Page; the host's own start page is not part of the stand-in.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{29A15F7F-664E-4567-B5E7-CC9A313F0A45}")]
    public class HostViewStartPageCommand : IStandardCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostViewCategory)).Guid;

        public string Name => "Start Page";

        public string Description => "Opens the start page.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public string[] BatchCommand => new[] { "view", "startpage" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            return new string[0];
        }

        public void ExecuteBatch(string[] arguments)
        {
            throw new NotSupportedException("The host's own start page is not part of the stand-in.");
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }
    }
}
