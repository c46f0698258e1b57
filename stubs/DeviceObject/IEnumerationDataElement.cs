// Stand-in for the host IDE platform: a parameter whose values come from an enumeration.

namespace _3S.ElreVia.DeviceObject
{
    public interface IEnumerationDataElement
    {
        IEnumerationValue[] EnumerationValues { get; }
        string GetValueForEnumeration(IEnumerationValue enumerationValue);
        IEnumerationValue GetEnumerationValue(string stValue, out int nIndex);
    }
}
