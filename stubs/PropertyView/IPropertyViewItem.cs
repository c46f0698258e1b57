// Stand-in for the host IDE platform: one property of the property view: name, value and how it is edited.

namespace _3S.ElreVia.PropertyView
{
    public interface IPropertyViewItem
    {
        string Name { get; set; }

        string Description { get; set; }

        PropertyViewAccess Access { get; set; }

        PropertyViewType Type { get; set; }

        object DataObject { get; set; }

        EnumPropertyWrapper ObjectWrapper { get; set; }
    }
}
