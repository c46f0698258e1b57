namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// The value of one kinematics parameter.
    /// </summary>
    public interface IParameterValue
    {
        string Name { get; }

        uint Id { get; }

        string Value { get; }
    }
}
