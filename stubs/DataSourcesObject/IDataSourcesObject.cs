// Stand-in for the host IDE platform: the data sources object.

namespace _3S.ElreVia.DataSourcesObject
{
    public interface IDataSourcesObject
    {
    }
}
