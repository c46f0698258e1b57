// Stand-in for the host IDE platform: File > New Project: opens a new, empty primary project held in memory.
using System;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{A6BB5909-1DE5-47D7-A74D-1C8C2CB96C7A}")]
    public class HostFileNewCommand : IStandardCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostFileCategory)).Guid;

        public string Name => "New Project";

        public string Description => "Creates a new, empty project.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public string[] BatchCommand => new[] { "file", "new" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            return new[] { "Untitled" + (SystemInstances.Engine.Projects.Projects.Length + 1) + ".project" };
        }

        public void ExecuteBatch(string[] arguments)
        {
            if (arguments == null || arguments.Length != 1)
            {
                throw new ArgumentException("file new takes the project path.");
            }
            SystemInstances.Engine.Projects.CreateProject(arguments[0], true);
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }
    }
}
