// Stand-in for the host IDE platform: the libraries an application references, as the compiler resolved them.
using System.Collections.Generic;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILibraryTable2
    {
        IEnumerable<string> AllReferencedLibraries();
    }
}
