// Stand-in for the host IDE platform: orders the properties of the property view (none here: they keep the provider's order).

namespace _3S.ElreVia.PropertyView
{
    public interface IPropertyViewComparer
    {
    }
}
