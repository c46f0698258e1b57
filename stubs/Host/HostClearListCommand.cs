// Stand-in for the host IDE platform: File > Clear Recent Projects: empties the recent-projects list but for its pinned entries.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{7DE5F7BA-C631-4289-B452-8E7181440A6B}")]
    public class HostClearListCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostFileCategory));

        public override string Name => "Clear Recent Projects";

        public override bool Enabled => true;

        public override string[] BatchCommand => new[] { "file", "clearlist" };

        public override string[] CreateBatchArguments()
        {
            return new[] { "clearlist" };
        }

        // Without the word "clearlist" (a declined prompt) nothing is cleared.
        public override void ExecuteBatch(string[] arguments)
        {
            if (arguments != null && Array.IndexOf(arguments, "clearlist") >= 0)
            {
                ComponentManager.Singleton.InstanceFactory.GetSystemInstance<HostPickListService>().Clear();
            }
        }
    }
}
