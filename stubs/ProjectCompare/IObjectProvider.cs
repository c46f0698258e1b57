// Stand-in for the host IDE platform: one side of a compare: the object to read, or to change.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ProjectCompare
{
    public interface IObjectProvider
    {
        IObject GetToRead();

        IObject GetToModify();
    }
}
