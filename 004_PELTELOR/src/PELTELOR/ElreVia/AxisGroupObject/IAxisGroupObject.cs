using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AxisGroupObject
{
    public interface IAxisGroupObject : IObject
    {
    }
}
