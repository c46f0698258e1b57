/*
 * Persistable parameter entry holding a name, a numeric id and a string value, all read-only after
 * construction. The fields are serialized as Name, Id and Value and copied shallowly on
 * duplication. The constructor does no validation; KinematicsConfig.CreateParameterValue checks
 * its arguments before calling it.
 */
using System.Diagnostics;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
namespace _3S.ElreVia.AxisGroupObject {
  [TypeGuid("{9E5FFAEB-3897-4503-8E4D-C83A8B91734D}")]
  [StorageVersion("4.0.0.0")]
  [DebuggerDisplay("{Name}#{Id} <- {Value}")]
  class ParameterValue : GenericObject2, IParameterValue {
    [DefaultSerialization("Name"), StorageVersion("4.0.0.0")]
    [DefaultDuplication(DuplicationMethod.Shallow)]
    string m_stName;

    [DefaultSerialization("Id"), StorageVersion("4.0.0.0")]
    [DefaultDuplication(DuplicationMethod.Shallow)]
    uint   m_id;

    [DefaultSerialization("Value"), StorageVersion("4.0.0.0")]
    [DefaultDuplication(DuplicationMethod.Shallow)]
    string m_stValue;

    /// <summary>
    /// Default state is an empty name, id 0 and an empty value.
    /// </summary>
    public ParameterValue() : this("", 0, "") {}

    public ParameterValue(string stName, uint id, string stValue) {
      m_stName = stName;
      m_id = id;
      m_stValue = stValue;
    }

    #region IParameterValue
    public string Name {
      get { return m_stName; }
    }

    public uint Id {
      get { return m_id; }
    }

    public string Value {
      get { return m_stValue; }
    }
    #endregion IParameterValue
  }
}
