// Stand-in for the host IDE platform: the property view, showing the properties the active view provides.

namespace _3S.ElreVia.PropertyView
{
    public interface IPropertyView
    {
        void UpdateModel();
    }
}
