// Stand-in for the host IDE platform: the editor of a property object.

namespace _3S.ElreVia.PropertyEditor
{
    public interface IPropertyEditor
    {
    }
}
