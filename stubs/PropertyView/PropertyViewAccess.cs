// Stand-in for the host IDE platform: whether a property is edited, only shown, or hidden.

namespace _3S.ElreVia.PropertyView
{
    public enum PropertyViewAccess
    {
        Editable,
        Readable,
        Hidden
    }
}
