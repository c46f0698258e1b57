// Stand-in for the host IDE platform: Online > Online Config Mode: runs the controller in its configuration mode; no controller is ever connected here, so it says so.
using System;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{1D8376D3-C79E-4AB7-9194-B50DBAF8CF4E}")]
    public class HostOnlineConfigModeCommand : IToggleCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostOnlineCategory)).Guid;

        public string Name => "Online Config Mode";

        public string Description => Name;

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => SystemInstances.Engine.Projects.PrimaryProject != null;

        public string[] BatchCommand => new[] { "online", "configmode" };

        public bool Checked => false;

        public bool RadioCheck => false;

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            return new[] { (!Checked).ToString() };
        }

        public void ExecuteBatch(string[] arguments)
        {
            throw new InvalidOperationException("No controller is connected: the online config mode cannot be started.");
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }
    }
}
