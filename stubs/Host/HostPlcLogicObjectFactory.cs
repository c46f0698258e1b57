// Stand-in for the host IDE platform: creates the Plc Logic that a programmable device brings; it comes with its device, not from Add Object.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{AE726EE9-A4AB-45E0-B7B7-99A4D4C43874}")]
    public class HostPlcLogicObjectFactory : HostPlainObjectFactory<HostPlcLogicObject>
    {
        public override string Name => "Plc Logic";
    }
}
