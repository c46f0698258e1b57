// Stand-in for the host IDE platform: Online > Create Boot Application: the stand-in compiles no code, so it writes only what the registered offline boot-application file providers add, for the active application, into the folder the user picks.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.OnlineCommands;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{BA724248-DF8D-49C2-8A17-3F9890803AF5}")]
    public class HostCreateBootApplicationCommand : IStandardCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostOnlineCategory)).Guid;

        public string Name => "Create Boot Application...";

        public string Description => "Writes the boot application's files of the active application into a folder.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => (SystemInstances.Engine.Projects.PrimaryProject?.ActiveApplication ?? Guid.Empty) != Guid.Empty;

        public string[] BatchCommand => new[] { "online", "createbootapplication" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            using (var dialog = new FolderBrowserDialog { Description = "Folder of the boot application" })
            {
                return dialog.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK ? new[] { dialog.SelectedPath } : null;
            }
        }

        public void ExecuteBatch(string[] arguments)
        {
            if (arguments == null || arguments.Length != 1)
            {
                throw new ArgumentException("online createbootapplication takes the folder.");
            }
            IProject project = SystemInstances.Engine.Projects.PrimaryProject ?? throw new InvalidOperationException("No project is open.");
            string stApplication = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, project.ActiveApplication).Name;
            string stPath = Path.Combine(arguments[0], stApplication + ".app");
            foreach (IOfflineBootApplicationFilesProvider provider in ComponentManager.Singleton.CreateInstances<IOfflineBootApplicationFilesProvider>())
            {
                provider.CreateOfflineBootApplicationFiles(project.Handle, project.ActiveApplication, stPath);
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }
    }
}
