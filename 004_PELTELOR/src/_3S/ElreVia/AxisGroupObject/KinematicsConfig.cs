/*
 * Persistable kinematics settings: a function block name, a list of parameter values and a list of
 * axis names. The lists are handed out directly through the IList properties, so callers edit the
 * stored data in place. CreateParameterValue only builds entries; the caller must add them to
 * ParameterValues. Every constructor goes through the default one, so both lists are never null
 * after construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
namespace _3S.ElreVia.AxisGroupObject {
  [TypeGuid("{6C194036-041D-4F97-AC86-E8CB614A3FD7}")]
  [StorageVersion("4.0.0.0")]
  [DebuggerDisplay("Kinematics {FBName}")]
  class KinematicsConfig : GenericObject2, IKinematicsConfig {
    [DefaultSerialization("FBName"), StorageVersion("4.0.0.0")]
    [DefaultDuplication(DuplicationMethod.Shallow)]
    string m_stFBName;

    [DefaultSerialization("ParameterValues"), StorageVersion("4.0.0.0")]
    [DefaultDuplication(DuplicationMethod.Deep)]
    List<IParameterValue> m_parameterValues;

    [DefaultSerialization("AxisMapping"), StorageVersion("4.0.0.0")]
    [DefaultDuplication(DuplicationMethod.Deep)]
    List<string> m_axisMapping;

    public KinematicsConfig() {
      m_stFBName = "";
      m_parameterValues = new List<IParameterValue>();
      m_axisMapping = new List<string>();
    }

    /// <summary>
    /// A null name throws ArgumentNullException. An empty name throws ArgumentException. The lists
    /// are already created by the chained default constructor.
    /// </summary>
    public KinematicsConfig(string stFBName) : this() {
      if (stFBName == null) {
        throw new ArgumentNullException("stFBName");
      }
      if (string.IsNullOrEmpty(stFBName)) {
        throw new ArgumentException("stFBName");
      }
      m_stFBName = stFBName;
    }

    #region IKinematicsConfig
    public string FBName {
      get { return m_stFBName; }
    }

    public IList<IParameterValue> ParameterValues {
      get { return m_parameterValues; }
    }

    public IList<string> AxisMapping {
      get { return m_axisMapping; }
    }
    #endregion IKinematicsConfig

    #region ForPluginUseOnly
    /// <summary>
    /// Throws if the name is null or empty, or if the value is null. An empty value is allowed. The
    /// new entry is not added to ParameterValues.
    /// </summary>
    public IParameterValue CreateParameterValue(string stName, uint id, string stValue) {
      if (string.IsNullOrEmpty(stName) || stValue == null) {
        throw new ArgumentException();
      }
      return new ParameterValue(stName, id, stValue);
    }
    #endregion ForPluginUseOnly
  }
}
