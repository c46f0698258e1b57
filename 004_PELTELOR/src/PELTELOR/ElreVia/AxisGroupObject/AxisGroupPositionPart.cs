namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// The part of an axis group a position points into: the object itself, the parameters or
    /// axis mapping of the main or tool kinematics, or the tasks.
    /// </summary>
    public enum AxisGroupPositionPart
    {
        Root,
        Main,
        Tool,
        MainMapping,
        ToolMapping,
        Tasks,
    }
}
