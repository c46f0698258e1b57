// Stand-in for the host IDE platform: a compare node with one value, which it can write into the compared object.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericNodeWithSimpleValue : IDiffGenericNode
    {
        object Value { get; }

        void AssignValue(IObject target, object value);
    }
}
