// Stand-in for the host IDE platform: creates task objects.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{30A87014-29D3-4B91-A797-30F2B3AA8D06}")]
    public class HostTaskObjectFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => "Task";

        public Type ObjectType => typeof(HostTaskObject);

        public IObject Create(params string[] arguments)
        {
            return new HostTaskObject();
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
            // The program's own task factory offers tasks under a task configuration.
            return false;
        }
    }
}
