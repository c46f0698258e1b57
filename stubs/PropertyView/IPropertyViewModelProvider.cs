// Stand-in for the host IDE platform: a view that provides properties to the property view.

namespace _3S.ElreVia.PropertyView
{
    public interface IPropertyViewModelProvider
    {
        IPropertyViewNode[] PropertyRootNodes { get; }

        string ProviderName { get; }

        IPropertyViewComparer PropertyComparer { get; }

        IPropertyViewFilter PropertyFilter { get; }

        event PropertyViewModelEventHandler ChangedProperties;
    }
}
