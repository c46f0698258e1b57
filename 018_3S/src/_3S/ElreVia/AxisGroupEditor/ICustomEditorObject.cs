using _3S.ElreVia.AxisGroupObject;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// An editor of another plug-in that holds an axis group and builds its own view from the
	/// controls of <see cref="IControlCreation"/>.
	/// </summary>
	public interface ICustomEditorObject
	{
		IAxisGroupObject GetAxisGroupObject(bool bToModify);

		IKinematicsConfig GetMainKinematics(bool bToModify);

		IKinematicsConfig GetToolKinematics(bool bToModify);
	}
}
