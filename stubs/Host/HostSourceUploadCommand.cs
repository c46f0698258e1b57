// Stand-in for the host IDE platform: Online > Source Upload: reads the project archive from a controller; no controller is ever connected here, so it says so.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{54AB1E25-D6EB-46A6-912A-19DF9796DC61}")]
    public class HostSourceUploadCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostOnlineCategory));

        public override string Name => "Source Upload...";

        public override bool Enabled => true;

        public override string[] BatchCommand => new[] { "online", "sourceupload" };

        public override void ExecuteBatch(string[] arguments)
        {
            throw new InvalidOperationException("No controller is connected: no source archive can be uploaded.");
        }
    }
}
