// Stand-in for the host IDE platform: the precompile information of an application with its library table.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IPreCompileContext9 : IPreCompileContext
    {
        ILibraryTable2 LibraryTable { get; }
    }
}
