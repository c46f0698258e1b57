// Stand-in for the host IDE platform: a host parameter of a connector, or one element of it, as its device description gives it: identifier, names, type, value, range, enumeration values and sub-elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostDataElement : IParameter, IDataElement6, IEnumerationDataElement, IDataElementCollection
    {
        // A shown parameter may be read and written; the description marks a hidden one.
        private const AccessRight ReadWrite = (AccessRight)3;

        private readonly List<HostDataElement> subElements;

        private readonly HostEnumerationValue[] enumerationValues;

        private readonly bool hidden;

        public HostDataElement(XElement description)
        {
            Id = (long?)description.Attribute("id") ?? 0;
            Identifier = (string)description.Attribute("identifier") ?? (string)description.Attribute("id");
            VisibleName = (string)description.Attribute("name") ?? Identifier;
            Description = (string)description.Attribute("description") ?? VisibleName;
            BaseType = (string)description.Attribute("type") ?? string.Empty;
            Value = DefaultValue = (string)description.Attribute("value");
            Unit = (string)description.Attribute("unit") ?? string.Empty;
            MinValue = (string)description.Attribute("min");
            MaxValue = (string)description.Attribute("max");
            hidden = (bool?)description.Attribute("hidden") ?? false;
            subElements = description.Elements("Element").Select(e => new HostDataElement(e)).ToList();
            enumerationValues = description.Elements("Enum").Select(e => new HostEnumerationValue((string)e.Attribute("value"), (string)e.Attribute("name"))).ToArray();
        }

        public long Id { get; }

        public ChannelType ChannelType => ChannelType.None;

        public string Identifier { get; }

        public string VisibleName { get; }

        public string Value { get; set; }

        public string DefaultValue { get; }

        public string Unit { get; }

        public string Description { get; }

        public bool HasBaseType => !HasSubElements;

        public string BaseType { get; }

        public bool HasSubElements => subElements.Count > 0;

        public IDataElementCollection SubElements => this;

        public bool IsEnumeration => enumerationValues.Length > 0;

        public bool IsRangeType => MinValue != null;

        public string MinValue { get; }

        public string MaxValue { get; }

        public IEnumerationValue EnumerationValue => GetEnumerationValue(Value, out int _);

        public IEnumerationValue[] EnumerationValues => enumerationValues;

        public int Count => subElements.Count;

        public IDataElement this[int nIndex] => subElements[nIndex];

        public IDataElement this[string stIdentifier] => subElements.FirstOrDefault(e => e.Identifier == stIdentifier);

        public AccessRight GetAccessRight(bool bOnline)
        {
            return hidden ? AccessRight.None : ReadWrite;
        }

        public string GetTypeString()
        {
            return BaseType;
        }

        public string GetValueForEnumeration(IEnumerationValue enumerationValue)
        {
            return ((HostEnumerationValue)enumerationValue).Value;
        }

        public IEnumerationValue GetEnumerationValue(string stValue, out int nIndex)
        {
            nIndex = Array.FindIndex(enumerationValues, v => v.Value == stValue);
            return nIndex < 0 ? null : enumerationValues[nIndex];
        }

        public IEnumerator GetEnumerator()
        {
            return subElements.GetEnumerator();
        }
    }
}
