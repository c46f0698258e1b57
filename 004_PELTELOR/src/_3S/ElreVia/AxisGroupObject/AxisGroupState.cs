namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// The state of an axis group; the controller reports it as a qualified enumeration constant.
    /// </summary>
    public enum AxisGroupState
    {
        Invalid,
        Error,
    }
}
