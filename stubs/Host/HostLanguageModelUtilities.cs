// Stand-in for the host IDE platform: the language-model utilities: the stand-in's precompile utilities.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.LanguageModelUtilities;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{B5E1C3F4-7A2D-4E68-9C0B-3D8F6A2E1C57}")]
    public class HostLanguageModelUtilities : ILanguageModelUtilities
    {
        public IPreCompileUtilities PreCompileUtils { get; } = new HostPreCompileUtilities();
    }
}
