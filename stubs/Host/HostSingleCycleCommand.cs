// Stand-in for the host IDE platform: Online > Single Cycle: runs one cycle of the logged-in active application; no application is ever logged in here, so it says so.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{27782F7C-2472-4322-BBE2-F51B35E40AA0}")]
    public class HostSingleCycleCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostOnlineCategory));

        public override string Name => "Single Cycle";

        public override string[] BatchCommand => new[] { "online", "singlecycle" };

        public override void ExecuteBatch(string[] arguments)
        {
            IOnlineApplication application = SystemInstances.OnlineMgr.GetApplication(SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication);
            if (application == null || !application.IsLoggedIn)
            {
                throw new InvalidOperationException("The active application is not logged in.");
            }
        }
    }
}
