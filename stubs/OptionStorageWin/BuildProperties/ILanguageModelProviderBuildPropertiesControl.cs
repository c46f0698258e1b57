// Stand-in for the host IDE platform: a language-model provider whose object shows build properties.

namespace _3S.ElreVia.OptionStorageWin.BuildProperties
{
    public interface ILanguageModelProviderBuildPropertiesControl
    {
    }
}
