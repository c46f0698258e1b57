using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// An axis group with an id and main and tool kinematics.
    /// </summary>
    public interface IAxisGroupObject : IObject
    {
        uint Id { get; }

        IKinematicsConfig MainKinematics { get; set; }

        IKinematicsConfig ToolKinematics { get; set; }

        IKinematicsConfig CreateKinematicsConfig(string stFBName);
    }
}
