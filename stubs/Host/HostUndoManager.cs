// Stand-in for the host IDE platform: the undo history of a project; the stand-in keeps none.

using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostUndoManager : IUndoManager
    {
        public void Clear()
        {
        }
    }
}
