// Stand-in for the host IDE platform: how a property's value is edited.

namespace _3S.ElreVia.PropertyView
{
    public enum PropertyViewType
    {
        MultipleLineText,
        DropDownList,
        BroweButton
    }
}
