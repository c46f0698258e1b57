using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.AxisGroupObject;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// The parts of the axis group editor, for editors of other plug-ins that hold an axis group.
	/// </summary>
	public interface IControlCreation
	{
		IEnumerable<IKinematicFB> LookupKinematics(ICustomEditorObject obj);

		void CreateKinematicsSelector(ICustomEditorObject obj, bool IsToolKinematics);

		UserControl CreateOnlineControl(ICustomEditorObject obj);

		IKinematicsConfigurator CreateKinematicConfigurator(ICustomEditorObject obj, bool IsToolKinematics);

		I3SControl CreateAxisMapping(ICustomEditorObject obj, bool IsToolKinematics);

		ITaskConfig CreateTaskConfig(ICustomEditorObject obj);
	}
}
