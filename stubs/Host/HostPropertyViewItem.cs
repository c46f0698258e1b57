// Stand-in for the host IDE platform: a property of the property view's model.
using _3S.ElreVia.PropertyView;

namespace _3S.ElreVia.Host
{
    public class HostPropertyViewItem : IPropertyViewItem
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public PropertyViewAccess Access { get; set; }

        public PropertyViewType Type { get; set; }

        public object DataObject { get; set; }

        public EnumPropertyWrapper ObjectWrapper { get; set; }
    }
}
