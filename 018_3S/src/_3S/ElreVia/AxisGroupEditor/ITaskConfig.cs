namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// The editor of the tasks of an axis group.
	/// </summary>
	public interface ITaskConfig : I3SControl
	{
	}
}
