// Stand-in for the host IDE platform: Project > Compare...: reads a project file (see HostProjectFile) as a reference project and shows the compare view of the selected object against the same object there, made by the registered compare view factory that accepts its type, as the selectors edit the list.
using System;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{4E1F1C78-FED6-45E2-84FD-5591C97D0265}")]
    public class HostProjectCompareCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostObjectsCategory));

        public override string Name => "Compare...";

        public override bool Enabled => SelectedNode != null;

        public override string[] BatchCommand => new[] { "project", "compare" };

        // The project file to compare with and the object compared.
        public override string[] CreateBatchArguments()
        {
            using (var dialog = new OpenFileDialog { Title = "Compare with Project", Filter = "Projects (*.project)|*.project|All files (*.*)|*.*" })
            {
                return dialog.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK ? new[] { dialog.FileName, SelectedNode.ObjectGuid.ToString() } : null;
            }
        }

        public override void ExecuteBatch(string[] arguments)
        {
            CheckArguments(arguments, 2);
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            IMetaObjectStub stub = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, new Guid(arguments[1]));
            var factoryGuids = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IEmbeddedDiffViewerFactory).FullName, null)
                .Where(g => ComponentManager.Singleton.CreateInstance<IEmbeddedDiffViewerFactory>(g).AcceptsObjectType(stub.ObjectType, stub.EmbeddedObjectTypes)).ToList();
            foreach (ICustomizedEmbeddedDiffViewerFactorySelector selector in ComponentManager.Singleton.CreateInstances<ICustomizedEmbeddedDiffViewerFactorySelector>())
            {
                selector.EditEmbeddedDiffViewerFactoryList(factoryGuids, stub.ObjectType, stub.EmbeddedObjectTypes);
            }
            Guid factoryGuid = factoryGuids.FirstOrDefault();
            if (factoryGuid == Guid.Empty)
            {
                throw new InvalidOperationException("No compare view is registered for " + stub.Name + ".");
            }
            IProject reference = ((HostProjectManager)SystemInstances.Engine.Projects).OpenReferenceProject(arguments[0]);
            try
            {
                if (!SystemInstances.ObjectMgr.ExistsObject(reference.Handle, stub.ObjectGuid))
                {
                    SystemInstances.Engine.MessageService.Information(stub.Name + " is not in " + arguments[0] + ".");
                    return;
                }
                IEmbeddedDiffViewer viewer = ComponentManager.Singleton.CreateInstance<IEmbeddedDiffViewerFactory>(factoryGuid)
                    .Create(project.Handle, stub.ObjectGuid, reference.Handle, stub.ObjectGuid, false, false, false, "Current project", arguments[0]);
                using (var window = new HostCompareWindow(viewer, stub.Name))
                {
                    window.ShowDialog(SystemInstances.FrameForm);
                }
            }
            finally
            {
                reference.Close();
            }
        }
    }
}
