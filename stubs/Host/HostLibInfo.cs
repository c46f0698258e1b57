// Stand-in for the host IDE platform: what the precompile utilities know of the libraries: no library is loaded here.
using _3S.ElreVia.LanguageModelUtilities;

namespace _3S.ElreVia.Host
{
    public class HostLibInfo : ILibInfo
    {
    }
}
