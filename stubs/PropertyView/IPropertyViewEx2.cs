// Stand-in for the host IDE platform: the property view's event for values the user changed.

namespace _3S.ElreVia.PropertyView
{
    public interface IPropertyViewEx2 : IPropertyView
    {
        event PropertyViewModelEventHandler ChangedViewProperties;
    }
}
