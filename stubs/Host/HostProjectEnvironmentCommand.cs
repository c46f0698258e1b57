// Stand-in for the host IDE platform: Project > Project Environment: would bring the devices and libraries of the project up to the installed versions; the stand-in installs no newer versions, so it finds nothing to update.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{B7F26EF5-A437-47CF-BE56-266FDD209A86}")]
    public class HostProjectEnvironmentCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostObjectsCategory));

        public override string Name => "Project Environment...";

        public override string[] BatchCommand => new[] { "project", "environment" };

        public override void ExecuteBatch(string[] arguments)
        {
            SystemInstances.Engine.MessageService.Information("The devices and libraries of the project are up to date.");
        }
    }
}
