// Stand-in for the host IDE platform: creates folder objects.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{E854371F-68E0-40D0-AF02-2E77833A2865}")]
    public class HostFolderObjectFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => "Folder";

        public Type ObjectType => typeof(HostFolderObject);

        public IObject Create(params string[] arguments)
        {
            return new HostFolderObject();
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
            // Folders are added by Add Folder, not offered by Add Object.
            return false;
        }
    }
}
