/*
 * Exposes the task editor to the host's editor framework. It reports a localized name and
 * description, takes the small and large task icons from the assembly of a component created by
 * GUID, accepts any object type implementing ITaskObject, and creates a new GMTaskEditor on each
 * request.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.TaskConfig;

using _3S.ElreVia.Core.Components;
using static _3S.ElreVia.Core.SystemInstances;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMTaskEditor
{
    [TypeGuid("{A8A677CF-8E33-4506-9CE6-D0FAEB9ABA95}")]
    public class GMTaskEditorViewFactory : IModelessEditorViewFactory
    {

        /// <summary>
        /// Resolved once per factory instance by creating the component only to read its runtime
        /// type. That type then anchors both icon resource lookups below.
        /// </summary>
        private Type typeTaskObjectFactory =
            ComponentManager.Singleton.CreateInstance<Object>(
            GMProgrammerGuidDefine.GUIDTASKOBJECTFACTORY
            ).GetType();


        #region IEditorViewFactory Members

        public string Name
        {
            get { return Resources.TASK_EDITOR_FACTORY_NAME; }
        }

        public string Description
        {
            get { return Resources.TASK_EDITOR_FACTORY_DESCRIPTION; }
        }

        public Icon SmallIcon
        {
            get { return Engine.ResourceManager.GetIcon(
                        typeTaskObjectFactory, "_3S.CoDeSys.TaskObject.Resources.TaskObjectSmallIcon.ico");
            }
        }

        public Icon LargeIcon
        {
            get { return Engine.ResourceManager.GetIcon(
                        typeTaskObjectFactory, "_3S.CoDeSys.TaskObject.Resources.TaskObjectLargeIcon.ico");
            }
        }

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            // The embedded object types are not consulted, so any derived type of ITaskObject or
            // any type implementing it is accepted.
            return typeof(ITaskObject).IsAssignableFrom(objectType);
        }

        public IEditorView Create()
        {
            return new GMTaskEditor();
        }
        #endregion
    }
}
