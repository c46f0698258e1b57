// Stand-in for the host IDE platform: the input assistant category of library functions; no library is loaded, so it holds no entry.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{C11770F9-65E4-4DB9-B13E-AC701BC21762}")]
    public class HostLibraryFunctionsInputAssistantCategory : HostLibraryFunctionBlocksInputAssistantCategory
    {
    }
}
