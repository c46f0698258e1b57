// Stand-in for the host IDE platform: File > Recent Projects: opens the project at an index of the pick list: the project saved in that file, or else a new primary project of that path held in memory.
using System;
using System.Drawing;
using System.Globalization;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.FileCommands;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{2B698FDD-FFC0-42DA-8244-6A98365F51F5}")]
    public class HostFilePickListCommand : ICommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostFileCategory)).Guid;

        public string Name => "Recent Projects";

        public string Description => "Opens a recently opened project.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public string[] BatchCommand => new[] { "file", "recent" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            return null;
        }

        public void ExecuteBatch(string[] arguments)
        {
            if (arguments == null || arguments.Length != 1)
            {
                throw new ArgumentException("file recent takes the index in the pick list.");
            }
            var pickList = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IPickListService>();
            string stPath = pickList.GetPath(int.Parse(arguments[0], CultureInfo.InvariantCulture));
            if (System.IO.File.Exists(stPath))
            {
                ((HostProjectManager)SystemInstances.Engine.Projects).OpenProject(stPath);
            }
            else
            {
                SystemInstances.Engine.Projects.CreateProject(stPath, true);
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            return false;
        }
    }
}
