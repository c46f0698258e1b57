/*
 * Supplies the image for a device-communication image type by mapping three enum values to fixed
 * resources. The device identification is never consulted, so every device of a given kind gets
 * the same image.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.DeviceCommunicationEditor;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMUserInterface
{
    [TypeGuid("{671DE04B-0C52-478F-B42A-510BC94DD468}")]
    public class CustomImageProvider : ICustomImageProvider
    {
        public object GetCustomImageOrIcon(CustomImageType imageType, IDeviceIdentification deviceid)
        {
            switch (imageType)
            {
                case CustomImageType.GRAPHICMODULE:
                    return Resources.COM_SET_GM;
                case CustomImageType.GATEWAYMODULE:
                    return Resources.COM_SET_GW;
                case CustomImageType.ONLINECONTROLLER:
                    return Resources.COM_SET_PC;
                // Any other image type yields null.
                default:
                    return null;
            }
        }
    }
}
