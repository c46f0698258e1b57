// Stand-in for the host IDE platform: the communication settings a device object holds.
using System;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostCommunicationSettings : ICommunicationSettings
    {
        public Guid Gateway { get; set; }

        public IDeviceAddress Address { get; set; }

        public bool PromptAtLogin { get; set; } = true;
    }
}
