using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace GMProgrammer.Tests
{
    internal class TestEnumerationValue : IEnumerationValue
    {
        public string Text;

        public string VisibleName => "Value " + Text;
    }

    /// <summary>A device parameter or one of its elements, as the device description gives them.</summary>
    internal class TestElement : IParameter, IDataElement6, IEnumerationDataElement, IDataElementCollection
    {
        public readonly List<TestElement> Children = new List<TestElement>();

        public TestElement(string identifier, string value = null, params TestElement[] children)
        {
            Identifier = identifier;
            Value = value;
            Children.AddRange(children);
        }

        public long Id { get; set; }

        public string[] Values = new string[0];

        public AccessRight Access { get; set; } = (AccessRight)1;

        public ChannelType ChannelType => ChannelType.None;

        public AccessRight GetAccessRight(bool bOnline) => Access;

        public IIoMapping IoMapping => null;

        public uint GetBitSize() => 0;

        public string Identifier { get; }

        public string VisibleName => Identifier;

        public string Value { get; set; }

        public string DefaultValue { get; set; } = "0";

        public string Unit => "";

        public string Description => Identifier;

        public bool HasBaseType => !HasSubElements;

        public string BaseType => "INT";

        public bool HasSubElements => Children.Count > 0;

        public IDataElementCollection SubElements => this;

        public bool IsEnumeration => Values.Length > 0;

        public bool IsRangeType => false;

        public string MinValue => null;

        public string MaxValue => null;

        public string GetTypeString() => BaseType;

        public IEnumerationValue[] EnumerationValues => Values.Select(v => new TestEnumerationValue { Text = v }).ToArray();

        public IEnumerationValue EnumerationValue => GetEnumerationValue(Value, out int _);

        public string GetValueForEnumeration(IEnumerationValue enumerationValue) => ((TestEnumerationValue)enumerationValue).Text;

        public IEnumerationValue GetEnumerationValue(string stValue, out int nIndex)
        {
            nIndex = Array.IndexOf(Values, stValue);
            return nIndex < 0 ? null : new TestEnumerationValue { Text = stValue };
        }

        public int Count => Children.Count;

        public IDataElement this[int nIndex] => Children[nIndex];

        public IDataElement this[string stIdentifier] => Children.FirstOrDefault(c => c.Identifier == stIdentifier);

        public IEnumerator GetEnumerator() => Children.GetEnumerator();
    }

    /// <summary>A connector with its host parameters, as the device editor hands it to its connector editors; a write request gets the Writable connector's parameters where one is set.</summary>
    internal class TestConnector : IConnector, IParameterSet, IConnectorEditorFrame
    {
        public readonly List<TestElement> Parameters = new List<TestElement>();

        public TestConnector Writable;

        public IDeviceObject Device;

        public int ConnectorId => 0;

        public ConnectorRole ConnectorRole => ConnectorRole.Child;

        public string Interface => string.Empty;

        public string VisibleInterfaceName => string.Empty;

        public int ModuleType { get; set; }

        public IParameterSet HostParameterSet => this;

        public IDeviceObject GetDeviceObject() => Device;

        public bool Contains(long lParameterId) => Parameters.Any(p => p.Id == lParameterId);

        public IParameter GetParameter(long lParameterId) => Parameters.SingleOrDefault(p => p.Id == lParameterId);

        public IParameter AddParameter(long lParameterId, string stName, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string stType)
        {
            var parameter = new TestElement(stName, "") { Id = lParameterId, Access = offlineAccess };
            Parameters.Add(parameter);
            return parameter;
        }

        public IEnumerator GetEnumerator() => Parameters.GetEnumerator();

        public IConnector GetConnector(int nConnectorId, bool bToModify = false) => bToModify ? Writable ?? this : this;

        public IDeviceObject GetAssociatedDeviceObject(bool bToModify) => Device;

        public event EventHandler OnlineStateChanged { add { } remove { } }
    }
}
