// Stand-in for the host IDE platform: File > New Project: the user picks a registered project wizard and gives the new project's name and folder; the wizard builds the project.
using System;
using System.Drawing;
using System.Windows.Forms;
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

        public string Description => "Creates a new project with a project wizard.";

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
            using (var dialog = new HostNewProjectDialog("Untitled" + (SystemInstances.Engine.Projects.Projects.Length + 1)))
            {
                return dialog.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK && dialog.WizardGuid != Guid.Empty
                    ? new[] { dialog.ProjectLocation, dialog.ProjectName, dialog.WizardGuid.ToString() }
                    : null;
            }
        }

        public void ExecuteBatch(string[] arguments)
        {
            if (arguments == null || arguments.Length != 3)
            {
                throw new ArgumentException("file new takes the project's folder, its name and the Guid of the project wizard.");
            }
            ComponentManager.Singleton.CreateInstance<IProjectWizard>(new Guid(arguments[2])).Execute(arguments[1], arguments[0]);
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }
    }
}
