// Stand-in for the host IDE platform: an I/O module of the device tree.

namespace _3S.ElreVia.DeviceObject
{
    public interface IIoModule
    {
        IIoModuleEditorHelper CreateEditorHelper();
    }
}
