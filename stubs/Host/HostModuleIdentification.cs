// Stand-in for the host IDE platform: the identification a module device object was created with.
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.Host
{
    public class HostModuleIdentification : HostDeviceIdentification, IModuleIdentification
    {
        public HostModuleIdentification(int type, string id, string version, string moduleId)
            : base(type, id, version)
        {
            ModuleId = moduleId;
        }

        public string ModuleId { get; }
    }
}
