// Stand-in for the host IDE platform: creates the task configuration of an application; it comes with the project wizard, not from Add Object.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{8E12AEF1-0406-4D88-86E7-079E3842A5C5}")]
    public class HostTaskConfigObjectFactory : HostPlainObjectFactory<HostTaskConfigObject>
    {
        public override string Name => "Task Configuration";
    }
}
