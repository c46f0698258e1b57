using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// SoftMotion status of a PLC device, for the plug-ins that create motion objects below it.
    /// </summary>
    public interface ISoftMotionPLCSettings
    {
        bool IsSoftMotionDisabled(IDeviceObject5 devPLC);
    }
}
