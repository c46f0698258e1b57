// Stand-in for the host IDE platform: an Edit command that the active view carries out as a standard command under the command's own Guid.
using System;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public abstract class HostEditCommand : IStandardCommand
    {
        private Guid CommandGuid => TypeGuidAttribute.FromObject(this).Guid;

        public Guid Category => TypeGuidAttribute.FromType(typeof(HostEditCategory)).Guid;

        public abstract string Name { get; }

        public string Description => Name;

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => SystemInstances.Engine.Frame?.ActiveView?.CanExecuteStandardCommand(CommandGuid) ?? false;

        public string[] BatchCommand => null;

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
            if (!Enabled)
            {
                throw new InvalidOperationException(Name + " is not possible in the active view.");
            }
            SystemInstances.Engine.Frame.ActiveView.ExecuteStandardCommand(CommandGuid);
        }

        public bool IsVisible(bool bContextMenu)
        {
            return true;
        }
    }
}
