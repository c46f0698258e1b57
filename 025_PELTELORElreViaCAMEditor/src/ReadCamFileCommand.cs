/*
 * Imports a serialized cam file into the object of the active CAM editor. The host first calls
 * CreateBatchArguments, which asks for an existing .cam file and returns its path or an empty
 * array. That array then goes to ExecuteBatch, which takes an undo copy, reads the file into the
 * object through ASCIICAMhelper and hands the object back to the object manager.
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

namespace _3S.ElreVia.CAMEditor
{
	[TypeGuid("{894AA1F7-7E5B-4a72-BB74-93E5BB829D06}")]
    [AssociatedOnlineHelpTopic("elrevia_softmotion.chm::/_sm_cmd_read_cam_online_file.htm")]
	[AssociatedOnlineHelpTopicAttribute("core.CAMEditor.CAM.chm::/readcamonlinefile.htm")]
	public class ReadCamFileCommand : IStandardCommand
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
			get { return Strings.ReadCamDescription; }
		}

		public bool Enabled
		{
			// True only when the active view is a CAM editor whose object supports ICAMObject3;
			// IsVisible depends on this too.
			get { return (ASCIICAMhelper.GetCAMObject(false) as ICAMObject3) != null; }
		}

		public void ExecuteBatch(string[] arguments)
		{
			if (arguments == null)
			{
				throw new ArgumentNullException("arguments");
			}
			// An empty array, which CreateBatchArguments returns on cancel or for a missing file,
			// ends the command silently.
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

			// Passing true stores an undo copy before the object is opened for change.
			var cam = ASCIICAMhelper.GetCAMObject(true);
			try
			{
				if (!camHelper.ReadCamFile(cam, str))
				{
					DisplayMessage.Error(Strings.ImportNotSuccessful);
				}
			}
			catch
			{
				DisplayMessage.Error(Strings.ImportNotSuccessful);
			}
			finally
			{
				// Runs even after a failed import, so an object opened for change is always handed
				// back to the object manager.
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
			get { return Strings.ReadCamFile; }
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
			string strTitle = Strings.ReadCamTitle;
			OpenFileDialog ofd = new OpenFileDialog();
			var camObject = ASCIICAMhelper.GetCAMObject(false);
			if (camObject != null)
			{
				ofd.FileName = camObject.Name + ".cam";
			}
			ofd.DefaultExt = ".cam";
			ofd.Filter = "Cam files (*.cam)|*.cam";
			ofd.Title = strTitle;

			string[] aContent = new string[0];
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				// A chosen file that no longer exists is reported and yields an empty array.
				if (AuthFile.Exists(ofd.FileName))
				{
					aContent = new string[] { ofd.FileName };
				}
				else
				{
					DisplayMessage.Error(Strings.FileNotFound);
				}
			}
			return aContent;
		}
		#endregion

	}
}
