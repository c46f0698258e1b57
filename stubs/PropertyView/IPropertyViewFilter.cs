// Stand-in for the host IDE platform: filters the properties of the property view (none here: all are shown).

namespace _3S.ElreVia.PropertyView
{
    public interface IPropertyViewFilter
    {
    }
}
