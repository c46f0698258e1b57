namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// A kinematics configuration editor that may configure the tool itself, so that the tool
	/// kinematics pane is hidden.
	/// </summary>
	public interface IHideToolKinematics
	{
		bool HideToolKinematics { get; }
	}
}
