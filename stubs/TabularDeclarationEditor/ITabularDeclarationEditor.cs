// Stand-in for the host IDE platform: the tabular declaration editor control.

namespace _3S.ElreVia.TabularDeclarationEditor
{
    public interface ITabularDeclarationEditor
    {
    }
}
