// Stand-in for the host IDE platform: an element of a host parameter of a connector (the parameter itself is a HostParameter), as its device description gives it: identifier, names, type, value, range, enumeration values and sub-elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostDataElement : IDataElement6, IEnumerationDataElement, IDataElementCollection
    {
        private readonly List<HostDataElement> subElements;

        private readonly HostEnumerationValue[] enumerationValues;

        private readonly AccessRight onlineAccess;

        private readonly AccessRight offlineAccess;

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
            // A shown parameter may be read and written; the description marks a hidden one.
            onlineAccess = offlineAccess = ((bool?)description.Attribute("hidden") ?? false) ? AccessRight.None : AccessRight.ReadWrite;
            subElements = description.Elements("Element").Select(e => new HostDataElement(e)).ToList();
            enumerationValues = description.Elements("Enum").Select(e => new HostEnumerationValue((string)e.Attribute("value"), (string)e.Attribute("name"))).ToArray();
        }

        /// <summary>A parameter added to a connector after its description: no value, no sub-elements.</summary>
        public HostDataElement(long lId, string stName, AccessRight onlineAccess, AccessRight offlineAccess, string stType)
        {
            Id = lId;
            Identifier = VisibleName = Description = stName;
            BaseType = stType;
            Value = DefaultValue = string.Empty;
            Unit = string.Empty;
            this.onlineAccess = onlineAccess;
            this.offlineAccess = offlineAccess;
            subElements = new List<HostDataElement>();
            enumerationValues = new HostEnumerationValue[0];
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
            return bOnline ? onlineAccess : offlineAccess;
        }

        public IIoMapping IoMapping => null;

        /// <summary>The size of an elementary type's value; 0 for other types.</summary>
        public uint GetBitSize()
        {
            switch (BaseType.Replace("std:", string.Empty).ToUpperInvariant())
            {
                case "BOOL":
                case "BIT":
                    return 1;
                case "BYTE":
                case "SINT":
                case "USINT":
                    return 8;
                case "WORD":
                case "INT":
                case "UINT":
                    return 16;
                case "DWORD":
                case "DINT":
                case "UDINT":
                case "REAL":
                    return 32;
                case "LWORD":
                case "LINT":
                case "ULINT":
                case "LREAL":
                    return 64;
                default:
                    return 0;
            }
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
