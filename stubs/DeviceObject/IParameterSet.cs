// Stand-in for the host IDE platform: the parameters of a connector, by id.

namespace _3S.ElreVia.DeviceObject
{
    public interface IParameterSet
    {
        bool Contains(long lParameterId);
        IParameter GetParameter(long lParameterId);
    }
}
