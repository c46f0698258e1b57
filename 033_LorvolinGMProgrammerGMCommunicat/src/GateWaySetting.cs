using _3S.ElreVia.Core.Online;

namespace Lorvolin.GMProgrammer.GMCommunicationSetting
{
	public static partial class GateWaySetting
	{
		/// <summary>
		/// Keeps the address of the device the gateway found.
		/// </summary>
		private static void DeviceCallback(IDeviceAddress deviceAddress)
		{
			address = deviceAddress;
		}
	}
}
