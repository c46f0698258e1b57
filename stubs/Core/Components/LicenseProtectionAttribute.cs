// Stand-in for the host IDE platform: declares that a plug-in assembly needs a licence (scheme and its data).
using System;

namespace _3S.ElreVia.Core.Components
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class LicenseProtectionAttribute : Attribute
    {
        public LicenseProtectionAttribute(params string[] data)
        {
            Data = data;
        }

        public string[] Data { get; }
    }
}
