// Stand-in for the host IDE platform: a library a device requires.

namespace _3S.ElreVia.DeviceObject
{
    public interface IRequiredLib
    {
        string LibName { get; }
    }
}
