// Stand-in for the host IDE platform: the category of the messages Build > Generate Code reports. The generated code marks its messages for the precompile and the compile; with no compiler, the stand-in's build is the only pass that reads them, so the category carries the Guid under which editors mark precompile messages at their place.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{217bc73e-759b-4a3c-bfa1-991c938a6541}")]
    public class HostBuildMessageCategory : IMessageCategory
    {
        public static readonly HostBuildMessageCategory Instance = new HostBuildMessageCategory();

        public string Text => "Build";
    }
}
