// Stand-in for the host IDE platform: creates the task configuration of an application.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{8E12AEF1-0406-4D88-86E7-079E3842A5C5}")]
    public class HostTaskConfigObjectFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => "Task Configuration";

        public Type ObjectType => typeof(HostTaskConfigObject);

        public IObject Create(params string[] arguments)
        {
            return new HostTaskConfigObject();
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
            // The task configuration comes with the project wizard, not from Add Object.
            return false;
        }
    }
}
