// Stand-in for the host IDE platform: creates programs in structured text, in the project or in an application; the declaration names the program.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.VarDeclObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{4E607C23-ED7D-4C6F-8A58-4269C3E320C0}")]
    public class HostPOUObjectFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => "POU";

        public Type ObjectType => typeof(HostPOUObject);

        public Icon SmallIcon => null;

        public string ObjectBaseName => "POU";

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        public bool AcceptsParentObject(IObject parentObject)
        {
            return parentObject == null || parentObject is IApplicationObject;
        }

        public IObject Create(params string[] arguments)
        {
            return new HostPOUObject { Implementation = new HostSTImplementationObject() };
        }

        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
            IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToModify(nProjectHandle, objectGuid);
            ((ITextVarDeclObject)((HostPOUObject)metaObject.Object).Interface).TextDocument.Text = "PROGRAM " + metaObject.Name + "\nVAR\nEND_VAR\n";
            SystemInstances.ObjectMgr.SetObject(metaObject, true);
        }
    }
}
