// Stand-in for the host IDE platform: View > Security Screen: the IDE's own security screen (users and groups) is not rebuilt, so it says so; a plug-in's customisation may open its own.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{E8CD54A2-6F52-425A-AA8D-A4DFD42C6303}")]
    public class HostSecurityScreenCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostViewCategory));

        public override string Name => "Security Screen";

        public override bool Enabled => true;

        public override string[] BatchCommand => new[] { "view", "security" };

        public override void ExecuteBatch(string[] arguments)
        {
            throw new NotSupportedException("The security screen is not part of the host stand-in.");
        }
    }
}
