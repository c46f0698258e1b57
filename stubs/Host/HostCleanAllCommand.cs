// Stand-in for the host IDE platform: Build > Clean All: the stand-in compiles nothing, so it has no compile results to remove.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{024a0dc9-987d-42be-add4-5775c60d128a}")]
    public class HostCleanAllCommand : IStandardCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostBuildCategory)).Guid;

        public string Name => "Clean All";

        public string Description => "Removes the compile results of all applications.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public string[] BatchCommand => new[] { "build", "cleanall" };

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
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }
    }
}
