// Stand-in for the host IDE platform: Project > Add Object: lists the registered object factories that accept the selected node's object as parent (and that the add-object filters of the open navigators let through, whichever view is active), asks for the new object's name on the factory's wizard page and adds the object to the primary project below the selected node.
using System;
using System.Drawing;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{33BBFA6B-93B2-4336-AF3C-6AE6E328ED95}")]
    public class HostAddObjectCommand : IListCommand3, IListCommand4
    {
        // The factory whose wizard page the user filled in: its Create reads that page.
        private static IObjectFactory s_factoryOfWizard;

        public Guid Category => TypeGuidAttribute.FromType(typeof(HostObjectsCategory)).Guid;

        public string Name => "Add Object";

        public string Description => "Adds an object below the selected object.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => SystemInstances.Engine.Projects.PrimaryProject != null && GetFactories().Length > 0;

        public string[] BatchCommand => new[] { "project", "addobject" };

        public string[] Subcommands => GetFactories().Select(f => f.Name).ToArray();

        public Icon[] SubcommandIcons => GetFactories().Select(f => f.SmallIcon).ToArray();

        public int DefaultIndex => 0;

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

        public string[] CreateBatchArguments(int nIndex)
        {
            IObjectFactory[] factories = GetFactories();
            if (nIndex < 0 || nIndex >= factories.Length)
            {
                return null;
            }
            IObjectFactory factory = factories[nIndex];
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            string stName;
            using (var dialog = new HostAddObjectDialog(factory, UniqueName(project.Handle, factory.ObjectBaseName ?? factory.Name)))
            {
                if (dialog.ShowDialog(SystemInstances.FrameForm) != System.Windows.Forms.DialogResult.OK)
                {
                    return null;
                }
                stName = dialog.ObjectName;
            }
            s_factoryOfWizard = factory;
            return new[] { TypeGuidAttribute.FromObject(factory).Guid.ToString(), SelectedNode(project)?.ObjectGuid.ToString() ?? Guid.Empty.ToString(), stName };
        }

        public void ExecuteBatch(string[] arguments)
        {
            if (arguments == null || arguments.Length != 3)
            {
                throw new BatchTooFewArgumentsException(BatchCommand, arguments?.Length ?? 0, 3);
            }
            IProject project = SystemInstances.Engine.Projects.PrimaryProject ?? throw new InvalidOperationException("No project is open.");
            Guid factoryGuid = new Guid(arguments[0]);
            IObjectFactory factory = s_factoryOfWizard != null && TypeGuidAttribute.FromObject(s_factoryOfWizard).Guid == factoryGuid
                ? s_factoryOfWizard
                : SystemInstances.ObjectMgr.ObjectFactoryManager.GetFactory(factoryGuid) ?? throw new ArgumentException("No object factory is registered for " + factoryGuid);
            s_factoryOfWizard = null;
            Guid parentGuid = new Guid(arguments[1]);
            if (!factory.AcceptsParentObject(ParentObject(project.Handle, parentGuid)))
            {
                throw new InvalidOperationException(factory.Name + " cannot be added here.");
            }
            Guid objectGuid = SystemInstances.ObjectMgr.AddObject(project.Handle, parentGuid, Guid.NewGuid(), factory.Create(), arguments[2]);
            factory.ObjectCreated(project.Handle, objectGuid);
        }

        public bool IsVisible(bool bContextMenu)
        {
            return true;
        }

        private static IObjectFactory[] GetFactories()
        {
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            if (project == null)
            {
                return new IObjectFactory[0];
            }
            IObject parent = ParentObject(project.Handle, SelectedNode(project)?.ObjectGuid ?? Guid.Empty);
            // The add-object filters of the open navigators take part too, whichever view is active.
            HostNavigatorView[] navigators = SystemInstances.Engine.Frame?.GetViews().OfType<HostNavigatorView>().ToArray() ?? new HostNavigatorView[0];
            return ComponentManager.Singleton.CreateInstances<IObjectFactory>().Where(f => f.AcceptsParentObject(parent) && navigators.All(n => n.AcceptsFactory(f))).OrderBy(f => f.Name).ToArray();
        }

        private static ISVNode SelectedNode(IProject project)
        {
            return project.SelectedSVNodes.Length == 1 ? project.SelectedSVNodes[0] : null;
        }

        // A folder is a navigator node only: the object that owns it is the new object's parent.
        private static IObject ParentObject(int nProjectHandle, Guid nodeGuid)
        {
            IObject parent = nodeGuid == Guid.Empty ? null : SystemInstances.ObjectMgr.GetObjectToRead(nProjectHandle, nodeGuid).Object;
            while (parent is IFolderObject)
            {
                Guid ownerGuid = parent.MetaObject.ParentObjectGuid;
                parent = ownerGuid == Guid.Empty ? null : SystemInstances.ObjectMgr.GetObjectToRead(nProjectHandle, ownerGuid).Object;
            }
            return parent;
        }

        private static string UniqueName(int nProjectHandle, string stBaseName)
        {
            string stName = stBaseName;
            for (int i = 1; SystemInstances.ObjectMgr.GetAllObjects(nProjectHandle, stName).Length > 0; i++)
            {
                stName = stBaseName + "_" + i;
            }
            return stName;
        }
    }
}
