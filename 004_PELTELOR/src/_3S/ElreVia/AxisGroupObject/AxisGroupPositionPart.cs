namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// The part of an axis group a position points into: the object itself, the parameters or
    /// axis mapping of the main or tool kinematics, or the tasks.
    /// </summary>
    public enum AxisGroupPositionPart
    {
        Root,
        // The main kinematics, as the editor and the language model mean it; AxisGroupObject.2.cs
        // calls the object itself Main, so its two root cases read Root.
        Main,
        Tool,
        MainMapping,
        ToolMapping,
        Tasks,

        // The names the other files of this part give the same parts.
        None = Root,
        MainKin = Main,
        KinConfig = Main,
        MainParam = Main,
        ToolKin = Tool,
        ToolConfig = Tool,
        ToolParam = Tool,
        MainKinAxis = MainMapping,
        KinAxis = MainMapping,
        ToolKinAxis = ToolMapping,
        ToolAxis = ToolMapping,
        PlanTask = Tasks,
        PlanningTask = Tasks,
        Task = Tasks,
    }
}
