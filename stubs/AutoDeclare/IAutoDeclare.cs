// Stand-in for the host IDE platform: a variable declared by the auto-declare dialog.

namespace _3S.ElreVia.AutoDeclare
{
    public interface IAutoDeclare
    {
        string Name { get; }
    }
}
