// Stand-in for the host IDE platform: File > Close Project: closes the primary project.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{7B7D5056-5CD3-4132-9E49-D64781BF4A7C}")]
    public class HostFileCloseCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostFileCategory));

        public override string Name => "Close Project";

        public override string[] BatchCommand => new[] { "file", "close" };

        public override void ExecuteBatch(string[] arguments)
        {
            SystemInstances.Engine.Projects.PrimaryProject?.Close();
        }
    }
}
