using System;
using System.Windows.Forms;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// An editor of the parameters of one kinematics of an axis group, shown in the axis group
	/// editor's kinematics pane. Positions are axis group positions of the part the editor shows.
	/// </summary>
	public interface IKinematicsConfigurationEditor
	{
		Control Control { get; }

		event EventHandler ConfigChanged;

		void SetOnlineState(bool bOnline);

		void Mark(IAxisGroupPosition agp, int nLength, Guid gdCategory, IMessage msg);

		void Unmark(IAxisGroupPosition agp, int nLength, Guid gdCategory, IMessage msg);

		void UnmarkAll(Guid gdCategory);

		void Select(IAxisGroupPosition agp, int nLength, out Control selectedControl);

		IAxisGroupPosition GetSelection(AxisGroupPositionPart part, out int nLength);

		bool UndoableReplace(IAxisGroupPositionHelper ph, IAxisGroupPosition agp, int nLength, string stReplacement);

		void Save(bool bCommit);

		void Reload();

		void DoResize();
	}
}
