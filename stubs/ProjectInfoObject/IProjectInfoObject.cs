// Stand-in for the host IDE platform: the project information object, a set of named values.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ProjectInfoObject
{
    public interface IProjectInfoObject : IObject
    {
        bool ContainsValue(string stKey);

        object GetValue(string stKey);

        void SetValue(string stKey, object value);
    }
}
