// Stand-in for the host IDE platform: the storage version since which a class or field is stored.
using System;

namespace _3S.ElreVia.Core.Components
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property)]
    public class StorageVersionAttribute : Attribute
    {
        public StorageVersionAttribute(string stVersion)
        {
            Version = new Version(stVersion);
        }

        public Version Version { get; }
    }
}
