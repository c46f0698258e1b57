// Stand-in for the host IDE platform: a device editor page told when it is hidden or shown.

namespace _3S.ElreVia.DeviceEditor
{
    public interface IVisibleEditor
    {
        bool IsHidden { get; set; }
    }
}
