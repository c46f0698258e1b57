// Stand-in for the host IDE platform: the parameters of a gateway driver.

namespace _3S.ElreVia.Core.Online
{
    public interface IGatewayParams
    {
    }
}
