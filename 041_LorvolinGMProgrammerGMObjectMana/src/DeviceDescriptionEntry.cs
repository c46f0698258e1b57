/*
 * Holds one device description so it can be listed as a display item. The constructor stores the
 * description, and ToString renders it as the device name followed by the vendor in parentheses.
 * For example, name "Dev" and vendor "Vend" give "Dev (Vend)".
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    /// <summary>
    /// Device情報エントリクラス
    /// </summary>
    internal class DeviceDescriptionEntry
    {
        /// <summary>
        /// Device情報を格納する。
        /// </summary>
        /// <param name="deviceDescription">Device情報</param>
        internal DeviceDescriptionEntry(IDeviceDescription deviceDescription)
        {
            // A null description is only reported as an error through the message service.
            // Construction goes on and the property is still assigned.
            if (deviceDescription == null)
            {
                SystemInstances.Engine.MessageService.Error("Device information is not exist.");
            }

            DeviceDescription = deviceDescription;
        }

        /// <summary>
        /// Device情報
        /// </summary>
        public IDeviceDescription DeviceDescription
        {
            get;
            private set;
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>Comboに表示する</returns>
        public override string ToString()
        {
            string str = string.Format("{0} ({1})", DeviceDescription.DeviceInfo.Name, DeviceDescription.DeviceInfo.Vendor);
            return str;
        }
    }
}
