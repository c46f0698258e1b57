namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// The axis group editor that a kinematics configuration editor is shown in.
	/// </summary>
	public interface IKinematicsConfigurationEditorFrame
	{
	}
}
