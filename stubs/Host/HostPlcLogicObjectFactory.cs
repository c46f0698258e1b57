// Stand-in for the host IDE platform: creates the Plc Logic that a programmable device brings.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{AE726EE9-A4AB-45E0-B7B7-99A4D4C43874}")]
    public class HostPlcLogicObjectFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => "Plc Logic";

        public Type ObjectType => typeof(HostPlcLogicObject);

        public IObject Create(params string[] arguments)
        {
            return new HostPlcLogicObject();
        }

        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
        }

        public Icon SmallIcon => null;

        public string ObjectBaseName => Name;

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        public bool AcceptsParentObject(IObject parentObject)
        {
            // A Plc Logic comes with its programmable device, not from Add Object.
            return false;
        }
    }
}
