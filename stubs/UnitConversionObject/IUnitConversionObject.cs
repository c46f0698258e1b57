// Stand-in for the host IDE platform: the unit conversion object.

namespace _3S.ElreVia.UnitConversionObject
{
    public interface IUnitConversionObject
    {
    }
}
