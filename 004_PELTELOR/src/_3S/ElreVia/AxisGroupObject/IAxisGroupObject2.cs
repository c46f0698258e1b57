namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// An axis group with its planning task settings.
    /// </summary>
    public interface IAxisGroupObject2 : IAxisGroupObject
    {
        IAxisGroupTasks Tasks { get; set; }

        IAxisGroupTasks CreateTasksObject(string stPlanningTaskName);
    }
}
