// Stand-in for the host IDE platform: the list of recently opened projects, as the start page asks for it.

namespace _3S.ElreVia.FileCommands
{
    public interface IPickListService2 : IPickListService
    {
    }
}
