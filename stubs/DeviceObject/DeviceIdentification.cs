// Stand-in for the host IDE platform: the type, id and version of a device description, compared by value.
using System;
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.DeviceObject
{
    public class DeviceIdentification : IDeviceIdentification
    {
        public DeviceIdentification(int nType, string stId, string stVersion)
        {
            Type = nType;
            Id = stId;
            Version = stVersion;
        }

        public DeviceIdentification(IDeviceIdentification other)
            : this(other.Type, other.Id, other.Version)
        {
        }

        public int Type { get; }

        public string Id { get; }

        public string Version { get; }

        public override bool Equals(object obj)
        {
            return obj is IDeviceIdentification other && other.Type == Type
                && string.Equals(other.Id, Id, StringComparison.OrdinalIgnoreCase)
                && string.Equals(other.Version, Version, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Type ^ (Id ?? string.Empty).ToUpperInvariant().GetHashCode();
        }
    }
}
