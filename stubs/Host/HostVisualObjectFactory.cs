// Stand-in for the host IDE platform: creates visualizations, in the project or in an application.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{EF0673A1-D073-422A-A753-BB4DF55BD139}")]
    public class HostVisualObjectFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => "Visualization";

        public Type ObjectType => typeof(HostVisualObject);

        public Icon SmallIcon => null;

        public string ObjectBaseName => "Visualization";

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        public bool AcceptsParentObject(IObject parentObject)
        {
            return parentObject == null || parentObject is IApplicationObject;
        }

        public IObject Create(params string[] arguments)
        {
            return new HostVisualObject();
        }

        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
        }
    }
}
