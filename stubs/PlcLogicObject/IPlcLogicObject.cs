// Stand-in for the host IDE platform: the PLC logic object of a device.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.PlcLogicObject
{
    public interface IPlcLogicObject : IObject
    {
    }
}
