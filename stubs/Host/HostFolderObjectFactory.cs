// Stand-in for the host IDE platform: creates folder objects; folders are added by Add Folder, not offered by Add Object.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{E854371F-68E0-40D0-AF02-2E77833A2865}")]
    public class HostFolderObjectFactory : HostPlainObjectFactory<HostFolderObject>
    {
        public override string Name => "Folder";
    }
}
