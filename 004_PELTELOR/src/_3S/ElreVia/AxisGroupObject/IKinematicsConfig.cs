using System.Collections.Generic;

namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// The kinematics of an axis group: its function block, parameter values and axis mapping.
    /// </summary>
    public interface IKinematicsConfig
    {
        string FBName { get; }

        IList<IParameterValue> ParameterValues { get; }

        IList<string> AxisMapping { get; }

        IParameterValue CreateParameterValue(string stName, uint id, string stValue);
    }
}
