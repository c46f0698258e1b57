// Stand-in for the host IDE platform: the gateway and address a device is reached through.
using System;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.DeviceObject
{
    public interface ICommunicationSettings
    {
        Guid Gateway { get; set; }

        IDeviceAddress Address { get; set; }

        bool PromptAtLogin { get; set; }
    }
}
