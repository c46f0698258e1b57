// Stand-in for the host IDE platform: handles changed property values.

namespace _3S.ElreVia.PropertyView
{
    public delegate void PropertyViewModelEventHandler(object sender, PropertyViewModelEventArgs e);
}
