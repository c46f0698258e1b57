/*
 * Saves the object of the active CAM editor as a serialized cam file. CreateBatchArguments asks
 * for a target .cam path, suggesting the object's name, and returns the path, or an empty array on
 * cancel. ExecuteBatch serializes the object through ASCIICAMhelper.WriteCamFile. The object is
 * taken as for an import, with an undo copy, and handed back to the object manager afterwards.
 */
using System;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using System.Drawing;
using _3S.ElreVia.Controls.MessageBoxes;

using System.Windows.Forms;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.OnlineHelp;

namespace _3S.ElreVia.CAMEditor
{
	[TypeGuid("{85E190B2-8534-4041-A719-185616504303}")]
    [AssociatedOnlineHelpTopic("elrevia_softmotion.chm::/_sm_cmd_write_cam_online_file.htm")]
	[AssociatedOnlineHelpTopicAttribute("core.CAMEditor.CAM.chm::/writecamonlinefile.htm")]
	public class WriteCamFileCommand : IStandardCommand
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
			get { return Strings.WriteCamDescription; }
		}

		public bool Enabled
		{
			get { return (ASCIICAMhelper.GetCAMObject(false) as ICAMObject3) != null; }
		}

		public void ExecuteBatch(string[] arguments)
		{
			if (arguments == null)
			{
				throw new ArgumentNullException("arguments");
			}
			// An empty array, as returned when the save dialog is cancelled, ends the command
			// without action.
			if (arguments.Length < 1)
			{
				return;
			}

			if (arguments.Length > 1)
			{
				throw new BatchTooManyArgumentsException(BatchCommand, arguments.Length, 1);
			}

			var str = arguments[0];
			var camHelper = new ASCIICAMhelper();

			// Stores an undo copy and returns the object opened for change; the finally block
			// hands it back to the object manager.
			var cam = ASCIICAMhelper.GetCAMObject(true);
			try
			{
				if (!camHelper.WriteCamFile(cam, str))
				{
					DisplayMessage.Error(Strings.ImportNotSuccessful);
				}
			}
			catch (Exception ex)
			{
				DisplayMessage.Error(ex.Message);
			}
			finally
			{
				if ((cam != null) && cam.MetaObject.IsToModify)
				{
					APEnvironment.ObjectMgr.SetObject(cam.MetaObject, true);
				}
			}
		}

		public Icon LargeIcon
		{
			get { return SmallIcon; }
		}

		public string Name
		{
			get { return Strings.WriteCamFile; }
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
			string strTitle = Strings.WriteCamFileTitle;
			SaveFileDialog sfd = new SaveFileDialog();
			var camObject = ASCIICAMhelper.GetCAMObject(false);
			if (camObject != null)
			{
				sfd.FileName = camObject.Name + ".cam";
			}
			sfd.DefaultExt = ".cam";
			sfd.Filter = "Cam files (*.cam)|*.cam";
			sfd.Title = strTitle;

			string[] aContent = new string[0];
			// The chosen path is returned without an existence check, since WriteCamFile creates
			// or truncates the file.
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				aContent = new string[] { sfd.FileName };
			}
			return aContent;
		}

		#endregion

	}
}
