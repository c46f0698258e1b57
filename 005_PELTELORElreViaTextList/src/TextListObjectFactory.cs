using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.TextList.Properties;
using _3S.ElreVia.TextList.SyncDownload;

namespace _3S.ElreVia.TextList
{
    /// <summary>
    /// Creates text lists, in the project (global) or in an application.
    /// </summary>
    [TypeGuid("{7CB38D77-9EAF-41C0-BD11-197D4A94C02F}")]
    public class TextListObjectFactory : IObjectFactory
    {
        public Guid Namespace => new Guid("{28AFF025-E9D6-4E18-B079-45C26CF3A5F2}");

        public string Name => Strings.TextListObjectName;

        public Type ObjectType => typeof(TextListObject);

        public Icon SmallIcon => null;

        public string ObjectBaseName => "TextList";

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        /// <summary>
        /// A null parent means the list is created at project level; any other parent must be an
        /// application.
        /// </summary>
        public bool AcceptsParentObject(IObject parentObject) => parentObject == null || parentObject is IApplicationObject;

        public IObject Create(params string[] stBatchArguments) => new TextListObject();

        /// <summary>
        /// A new text list is downloaded with its application.
        /// </summary>
        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
            // The download property is added after creation, through a modify and SetObject pair.
            // Every GetObjectToModify here must be matched by SetObject.
            IMetaObject metaObject = APEnvironment.ObjectMgr.GetObjectToModify(nProjectHandle, objectGuid);
            metaObject.AddProperty(TextListDownloadBase.TextListObjectProperty, new TextListObjectProperty());
            APEnvironment.ObjectMgr.SetObject(metaObject, true);
        }
    }
}
