// Stand-in for the host IDE platform: the project's workspace object, which keeps the project's options.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.WorkspaceObject
{
    public interface IWorkspaceObject : IObject
    {
        byte[] OptionData { get; set; }
    }
}
