/*
 * Exports the active cam as a text table of equidistant master and slave values.
 * CreateBatchArguments asks for a target .txt file and then for a point count between 2 and
 * 100000, defaulting to the object's Points property, and returns the path and count as two
 * strings. ExecuteBatch parses them and calls ASCIICAMhelper.WriteASCIIFile on the editor's
 * object, without opening it for change.
 */
using System;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using System.Drawing;
using _3S.ElreVia.Controls.MessageBoxes;

using System.Windows.Forms;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Core.OnlineHelp;
using System.ComponentModel;
using Lorvolin.GMProgrammer.GMCAMEditor;

namespace _3S.ElreVia.CAMEditor
{
	[TypeGuid("{18917806-7809-4176-9840-9170C61C4DB5}")]
    [AssociatedOnlineHelpTopic("elrevia_softmotion.chm::/_sm_cmd_write_cam_data_into_ascii_table.htm")]
	[AssociatedOnlineHelpTopicAttribute("core.CAMEditor.CAM.chm::/writecamdataintoasciitable.htm")]
	public class WriteASCIICamCommand : IStandardCommand
	{
		#region Implementation of IStandardCommand

		public void AddedToUI()
		{

		}

		public void RemovedFromUI()
		{

		}

		public string[] BatchCommand
		{
			get { return null; }
		}

		public Guid Category
		{
			get { return CAMCommandCategory.Guid; }
		}

		public string Description
		{
			get { return Strings.WriteASCIICamDescription; }
		}

		public bool Enabled
		{
			get { return (ASCIICAMhelper.GetCAMObject(false) as ICAMObject3) != null; }
		}

		public void ExecuteBatch(string[] arguments)
		{
            // A null array returns quietly here instead of throwing, and fewer than two arguments
            // also end the command.
            if (arguments == null)
            {
                return;
            }
			
            if (arguments.Length < 2)
			{
				return;
			}

			if (arguments.Length > 2)
			{
				throw new BatchTooManyArgumentsException(BatchCommand, arguments.Length, 2);
			}

			var str = arguments[0];
			// int.Parse throws on a non-numeric count, and that exception is not caught in this
			// method.
			var nPointCount = int.Parse(arguments[1]);
			var camHelper = new ASCIICAMhelper();

			// The object is fetched with false, so no undo copy is stored for a write.
			if (!camHelper.WriteASCIIFile(ASCIICAMhelper.GetCAMObject(false), str, nPointCount))
			{
				DisplayMessage.Error(Strings.CouldNotWriteASCIIFile);
			}
		}

		public Icon LargeIcon
		{
			get { return SmallIcon; }
		}

		public string Name
		{
			get { return Strings.WriteASCIICam; }
		}

		public Icon SmallIcon
		{
			get { return null; }
		}

		public string ToolTipText
		{
			get { return Name; }
		}

		public bool IsVisible(bool bContextMenu)
		{
			// Hidden in context menus; everywhere else it is shown only while Enabled.
			return (!bContextMenu & Enabled);
		}

		public string[] CreateBatchArguments()
		{
			string strTitle = Strings.WriteASCIICam;
			SaveFileDialog sfd = new SaveFileDialog();
			var camObject = (ICAMObject3)ASCIICAMhelper.GetCAMObject(false);
			sfd.FileName = camObject.Name + ".txt";
			sfd.DefaultExt = ".txt";
			sfd.Filter = "ASCII files (*.txt)|*.txt";
			sfd.Title = strTitle;
			// aContent stays null when the file dialog is accepted but the point dialog is
			// cancelled. Cancelling the file dialog yields an empty array instead.
			string[] aContent = null;
			if (sfd.ShowDialog() == DialogResult.OK)
			{

				NumberPointsDialog npd = new NumberPointsDialog();
				npd.Min = 2;
				npd.Max = 100000;
				npd.Value = camObject.Properties.Points;

				if (npd.ShowDialog(APEnvironment.FrameForm) == DialogResult.OK)
				{
					aContent = new string[2];
					aContent[0] = sfd.FileName;
					aContent[1] = npd.Value.ToString();
				}
			}
			else
			{
				aContent = new string[0];
			}
			return aContent;
		}

		#endregion

	}
}
