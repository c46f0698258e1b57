using System;
using System.Drawing;
using System.Linq;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.ProjectInfoObject;

using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMProjectSettings
{
    /// <summary>
    /// Opens the primary project's information object in this plug-in's project info editor.
    /// </summary>
    [TypeGuid("{879595C7-8146-4425-B613-8A9639859821}")]
    public class CustomizedProjectInfoCommand : IStandardCommand
    {
        /// <summary>
        /// The project info object being edited through this command; set only while the editor
        /// is chosen and shown.
        /// </summary>
        internal static IMetaObjectStub MetaObjectSub { get; private set; }

        public Guid Category => GMProgrammerGuidDefine.GMCATEGORY;

        public string Name => GMCommon.Properties.Resources.ProjectInfoEditorFactoryName;

        public string Description => GMCommon.Properties.Resources.ProjectInfoEditorFactoryDescription;

        public string ToolTipText => Name;

        public Icon SmallIcon => GMCommon.Properties.Resources.ProjectInfoSmall;

        public Icon LargeIcon => SmallIcon;

        /// <summary>
        /// ExecuteBatch still handles a missing project and reports it as no project info being
        /// available.
        /// </summary>
        public bool Enabled => SystemInstances.Engine.Projects.PrimaryProject != null;

        public string[] BatchCommand => new[] { "project", "info" };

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
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            // Takes the first object of the primary project whose type implements
            // IProjectInfoObject.
            IMetaObjectStub stub = project == null ? null : SystemInstances.ObjectMgr.GetAllObjects(project.Handle)
                .Select(g => SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, g))
                .FirstOrDefault(s => typeof(IProjectInfoObject).IsAssignableFrom(s.ObjectType));
            if (stub == null)
            {
                SystemInstances.MessageService.Error(GMCommon.Properties.Resources.ProjectInfoNotAvailable);
                return;
            }

            // Must be set before CreateEditor, because the editor selectors act on it while it is
            // set.
            MetaObjectSub = stub;
            try
            {
                IModalEditorView view = CreateEditor(stub);
                // The form is disposed once the dialog closes, whatever its result.
                using (view.Form)
                {
                    view.Editor.SetObject(stub.ProjectHandle, stub.ObjectGuid);
                    view.Form.ShowDialog(SystemInstances.FrameForm);
                }
            }
            finally
            {
                // Cleared in finally, so a failure while creating or showing the editor does not
                // leave it set.
                MetaObjectSub = null;
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            // Offered in menus, never in a context menu.
            return !bContextMenu;
        }

        /// <summary>
        /// Takes the default editor the view factory manager offers for the object, as the
        /// selectors leave the list while MetaObjectSub is set.
        /// </summary>
        internal static IModalEditorView CreateEditor(IMetaObjectStub stub)
        {
            // Default editor factory for the object type together with its embedded types.
            Guid factoryGuid = SystemInstances.Engine.Frame.ViewFactoryManager.GetDefaultEditorViewFactory(stub.ObjectType, stub.EmbeddedObjectTypes);
            return ComponentManager.Singleton.CreateInstance<IModalEditorViewFactory>(factoryGuid).Create();
        }
    }
}
