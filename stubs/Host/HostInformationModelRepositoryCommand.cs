// Stand-in for the host IDE platform: Tools > Information Model Repository: the installed information models; the stand-in has no repository of them, so it lists none.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{2AACEA2E-7DEB-4B37-9CEA-D5C16DE424EA}")]
    public class HostInformationModelRepositoryCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostToolsCategory));

        public override string Name => "Information Model Repository...";

        public override bool Enabled => true;

        public override string[] BatchCommand => new[] { "tools", "informationmodels" };

        public override void ExecuteBatch(string[] arguments)
        {
            SystemInstances.Engine.MessageService.Information("No information models are installed.");
        }
    }
}
