// Stand-in for the host IDE platform: the library table of an application; every open library project
// counts as referenced, as there is no library manager that records the references.
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostLibraryTable : ILibraryTable2
    {
        public IEnumerable<string> AllReferencedLibraries()
        {
            return SystemInstances.Engine.Projects.Projects.Where(p => p.Library).Select(p => p.Id).ToList();
        }
    }
}
