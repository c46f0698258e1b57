// Stand-in for the host IDE platform: an element of a device parameter: its identifier, names, value and sub-elements.

namespace _3S.ElreVia.DeviceObject
{
    public interface IDataElement
    {
        string Identifier { get; }

        string VisibleName { get; }

        string Value { get; set; }

        string DefaultValue { get; }

        string Unit { get; }

        string Description { get; }

        bool HasBaseType { get; }

        string BaseType { get; }

        bool HasSubElements { get; }

        IDataElementCollection SubElements { get; }

        bool IsEnumeration { get; }

        bool IsRangeType { get; }

        string MinValue { get; }

        string MaxValue { get; }

        string GetTypeString();
    }
}
