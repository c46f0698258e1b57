// Stand-in for the host IDE platform: a device editor that can be reloaded and saved.

namespace _3S.ElreVia.DeviceEditor
{
    public interface IBaseDeviceEditor
    {
    }
}
