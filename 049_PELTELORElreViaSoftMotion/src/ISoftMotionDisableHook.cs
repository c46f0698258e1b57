using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// Lets a plug-in switch SoftMotion off for a device whatever the device offers.
    /// </summary>
    public interface ISoftMotionDisableHook
    {
        bool IsSoftMotionDisabled(IDeviceObject5 devPLC);
    }
}
