// Stand-in for the host IDE platform: creates task objects; the program's own task factory offers tasks under a task configuration.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{30A87014-29D3-4B91-A797-30F2B3AA8D06}")]
    public class HostTaskObjectFactory : HostPlainObjectFactory<HostTaskObject>
    {
        public override string Name => "Task";
    }
}
