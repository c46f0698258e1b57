using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Lorvolin.GMProgrammer.GMCAMObject.Properties;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    /// <summary>
    /// Project > Add Object for the GM cam: allowed where the registered cam permissions allow a
    /// cam (below an application whose device runs SoftMotion, or at the top of a library).
    /// </summary>
    [TypeGuid("{A7F3C2D8-5E14-4B69-8D0A-3F6E1B92C475}")]
    public class GMCAMObjectFactory : IObjectFactory
    {
        public Type ObjectType
        {
            get { return typeof(GMCAMObject); }
        }

        public string Name
        {
            get { return Resources.GMCamObjectName; }
        }

        public string Description
        {
            get { return Resources.GMCamObjectDescription; }
        }

        public Icon SmallIcon
        {
            get { return null; }
        }

        public string ObjectBaseName
        {
            get { return "Cam"; }
        }

        /// <summary>The host asks for the name alone.</summary>
        public Control WizardPage
        {
            get { return null; }
        }

        public Control ObjectNameControl
        {
            get { return null; }
        }

        public Guid Namespace
        {
            get { return GMCAMObject.NamespaceGuid; }
        }

        public bool AcceptsParentObject(IObject parentObject)
        {
            return APEnvironment.CreateCAMObjectPermissions().Any(p => p.AllowCreationBelow(parentObject));
        }

        public IObject Create(params string[] arguments)
        {
            return new GMCAMObject();
        }

        /// <summary>
        /// The new cam keeps the name it was added under, also for its snapshots.
        /// </summary>
        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
            IObjectManager objectManager = _3S.ElreVia.Core.SystemInstances.ObjectMgr;
            IMetaObject metaObject = objectManager.GetObjectToModify(nProjectHandle, objectGuid);
            ((GMCAMObject)metaObject.Object).Name = metaObject.Name;
            objectManager.SetObject(metaObject, true);
        }
    }
}
