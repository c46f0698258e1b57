// Stand-in for the host IDE platform: a plug-in that gives the communication editor its own images.
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.DeviceCommunicationEditor
{
    public interface ICustomImageProvider
    {
        object GetCustomImageOrIcon(CustomImageType imageType, IDeviceIdentification deviceid);
    }
}
