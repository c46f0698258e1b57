/*
 * Supplies the modal editor for project-info objects. The host reads the name, description and
 * icons from resources, asks AcceptsObjectType whether an object type can be edited, and then
 * calls Create to get a ProjectInfoEditor. Create restores the saved dialog state before returning
 * the view. The icons are looked up against the runtime type of the component registered under
 * GUIDPROJECTINFOEDITORFACTORY; that type is read once per factory instance and kept in a field.
 */
using System;
using System.Drawing;

using Lorvolin.GMProgrammer.GMCommon;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Controls.Common;
using _3S.ElreVia.ProjectInfoObject;

namespace Lorvolin.GMProgrammer.GMProjectSettings
{
    [TypeGuid("{9B38AE95-C7F4-4B98-B055-5685A47C4AB4}")]
    public class ProjectInfoEditorFactory : IModalEditorViewFactory
    {
        #region IEditorViewFactory implementation

        public string Description
        {
            get
            {
                return Engine.ResourceManager.GetString(typeof(Properties.Resources), "ProjectInfoEditorFactoryDescription");
            }
        }

        public string Name
        {
            get
            {
                return Engine.ResourceManager.GetString(typeof(Properties.Resources), "ProjectInfoEditorFactory_Name");
            }
        }

        public Icon SmallIcon
        {
            get
            {
                return Engine.ResourceManager.GetIcon(typeProjectInfoFactory, "_3S.CoDeSys.ProjectInfoEditor.Resources.ProjectInfoSmall.ico");
            }
        }

        public Icon LargeIcon
        {
            get
            {
                return Engine.ResourceManager.GetIcon(typeProjectInfoFactory, "_3S.CoDeSys.ProjectInfoEditor.Resources.ProjectInfoSmall.ico");
            }
        }

        #endregion

        #region IModalEditorViewFactory implementation

        public IModalEditorView Create()
        {
            var view = new ProjectInfoEditor();
            
            // The state is restored under the shared STATEGUID key before the view is returned, so
            // every view built here reads the same saved state and position.
            DialogHelper.RestoreStateWithPosition(view, GMProgrammerGuidDefine.STATEGUID);
            
            return view;
        }

        /// <summary>
        /// The object type must implement IProjectInfoObject. A null embedded list is accepted, and
        /// so is an empty array; any non-empty array is rejected (one embedded type gives false).
        /// </summary>
        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            if (!typeof(IProjectInfoObject).IsAssignableFrom(objectType))
                return false;

            if (embeddedObjectTypes != null)
                return embeddedObjectTypes.Length == 0;

            return true;
        }

        #endregion

        /// <summary>
        /// This initializer runs on every construction. It creates an instance of the registered
        /// component only to read its runtime type, which the icon lookups use to find the
        /// resource.
        /// </summary>
        private Type typeProjectInfoFactory =
            ComponentManager.Singleton.CreateInstance<object>(GMProgrammerGuidDefine.GUIDPROJECTINFOEDITORFACTORY).GetType();
    }
}
