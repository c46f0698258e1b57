// Stand-in for the host IDE platform: base of the generators of helper types that data sources must know
// as generated types; gives the data-source compatibility attributes of older compiler versions.

using _3S.ElreVia.LanguageModelUtilities.DataSources;

namespace _3S.ElreVia.Core.LanguageModel
{
    public abstract class OriginalDataSourceTypeGenerator
    {
        protected string CompatibilityOriginalDataserverTypeAttribute => AbstractDataSourceLanguageModelProvider.DataSourceAttribute("DataSourceOriginalType");

        protected string CompatibilityDataserverHiddenItemAttribute => AbstractDataSourceLanguageModelProvider.DataSourceAttribute("DataSourceHiddenItem");
    }
}
