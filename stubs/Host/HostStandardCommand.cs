// Stand-in for the host IDE platform: a plain standard command of the host: its name in its menu, enabled while a project is open unless it says otherwise.
using System;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public abstract class HostStandardCommand : IStandardCommand
    {
        public abstract Guid Category { get; }

        public abstract string Name { get; }

        public virtual string Description => Name;

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public virtual bool Enabled => SystemInstances.Engine.Projects.PrimaryProject != null;

        public abstract string[] BatchCommand { get; }

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public virtual string[] CreateBatchArguments()
        {
            return new string[0];
        }

        public abstract void ExecuteBatch(string[] arguments);

        public virtual bool IsVisible(bool bContextMenu)
        {
            return true;
        }

        protected static Guid CategoryOf(Type categoryType)
        {
            return Core.Components.TypeGuidAttribute.FromType(categoryType).Guid;
        }

        /// <summary>The one node selected in the primary project, or null.</summary>
        protected static ISVNode SelectedNode => SystemInstances.Engine.Projects.PrimaryProject?.SelectedSVNodes.Length == 1 ? SystemInstances.Engine.Projects.PrimaryProject.SelectedSVNodes[0] : null;

        protected void CheckArguments(string[] arguments, int nCount)
        {
            if (arguments == null || arguments.Length < nCount)
            {
                throw new BatchTooFewArgumentsException(BatchCommand, arguments?.Length ?? 0, nCount);
            }
        }
    }
}
