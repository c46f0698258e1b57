namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// The tasks an axis group runs in.
    /// </summary>
    public interface IAxisGroupTasks
    {
        string PlanningTaskName { get; }
    }
}
