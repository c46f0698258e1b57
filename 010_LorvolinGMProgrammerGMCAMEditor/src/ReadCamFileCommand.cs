/*
 * A menu command that imports a .gmcam or .cam file into the active CAM object.
 * CreateBatchArguments asks for the file and returns its path only if it exists. ExecuteBatch
 * calls ASCIICAMhelper.ReadCamFile, which reports failure through its out error text. When that
 * text is empty, the generic import message is shown instead. The finally block writes the CAM
 * object back through the object manager whenever it was marked for modification, including after
 * success. Enabled and visible follow the same IGMCAMObject test as the ASCII import.
 */
using System;
using System.Windows.Forms;
using _3S.ElreVia.Controls;
using _3S.ElreVia.Controls.MessageBoxes;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.OnlineHelp;

using Lorvolin.GMProgrammer.GMCAMEditor.Properties;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
	/// <summary>
	/// Reads a CAM file and imports it's table data into the active CAM object.
	/// </summary>
	[TypeGuid("{8b728fb0-b969-4fd6-a6f5-37d11d39cfe0}")]
	[AssociatedOnlineHelpTopic("codesys_softmotion.chm::/_sm_cmd_read_cam_online_file.htm")]
	[AssociatedOnlineHelpTopic("core.CAMEditor.CAM.chm::/readcamonlinefile.htm")]
	public class ReadCamFileCommand : IStandardCommand
	{
		#region ICommand Members

		public System.Drawing.Icon LargeIcon
		{
			get { return SmallIcon; }
		}

		public string Name
		{
			get { return Resources.ReadCamFile; }
		}

		public System.Drawing.Icon SmallIcon
		{
			get { return null; }
		}

		public string ToolTipText
		{
			get { return Name; }
		}

		/// <summary>
		/// No batch command name; this null is also what BatchTooManyArgumentsException receives.
		/// </summary>
		public string[] BatchCommand
		{
			get { return null; }
		}

		#endregion

		#region IUICommand Members

		public Guid Category
		{
			get { return CAMCommandCategory.Guid; }
		}

		public String Description
		{
			get { return Resources.ReadCamDescription; }
		}

		public bool Enabled
		{
			get
			{
				return ASCIICAMhelper.GetCAMObject(false) is IGMCAMObject;
			}
		}

		#endregion

		#region ICAMCommand Members

		public void AddedToUI() { }

		public void RemovedFromUI() { }

		public void ExecuteBatch(string[] arguments)
		{
			if (arguments == null) throw new ArgumentNullException("arguments");
			// An empty array, from a canceled dialog or a missing file, means nothing to import.
			if (arguments.Length < 1) return;
			if (arguments.Length > 1) throw new BatchTooManyArgumentsException(this.BatchCommand, arguments.Length, 1);

			// Fetch command arguments
			string fileName = arguments[0];

			ASCIICAMhelper asciiCAMHelper = new ASCIICAMhelper();
			ICAMObject CAMObject = ASCIICAMhelper.GetCAMObject(true);
			// An exception during import shows the generic import message; the finally block still runs.
			try
			{
				string szError;
				// On failure szError holds the helper's message; success returns immediately,
				// still through the finally block.
				if (asciiCAMHelper.ReadCamFile(CAMObject, fileName,out szError))
					return;
				else
				{
					// An empty error text falls back to the generic import message, so a failure
					// never shows a blank message box.
					if (szError.Equals(string.Empty))
					{
						szError = Resources.ImportNotSuccessful;
					}

					DisplayMessage.Error(szError);
				}
			}
			catch
			{
				DisplayMessage.Error(Resources.ImportNotSuccessful);
			}
			finally
			{
				// Stores the object only when its MetaObject is marked IsToModify, so an import
				// that changed nothing is not written back.
				if (CAMObject != null && CAMObject.MetaObject.IsToModify)
					APEnvironment.ObjectMgr.SetObject(CAMObject.MetaObject, true, null);
			}
		}

		public bool IsVisible(bool bContextMenu)
		{
			if (bContextMenu)
				return false;
			return Enabled;
		}

		public string[] CreateBatchArguments()
		{
			// Prompt for file name
			string szFileDialogueTitle = Resources.ReadCamTitle;
			OpenFileDialog fileDlg = new OpenFileDialog();
			ICAMObject camObj = ASCIICAMhelper.GetCAMObject(false);
			if (camObj != null)
				fileDlg.FileName = camObj.Name + ".gmcam";
			fileDlg.DefaultExt = ".gmcam";
			// Default extension and suggested name use .gmcam, but the filter also offers .cam
			// files.
			fileDlg.Filter = "GMCam files (*.gmcam)|*.gmcam|Cam files (*.cam)|*.cam"; ;
			fileDlg.Title = szFileDialogueTitle;
			string[] arguments = new string[0];
			if (fileDlg.ShowDialog() == DialogResult.OK)
			{
				if (!System.IO.File.Exists(fileDlg.FileName))
					DisplayMessage.Error(Resources.FileNotFound);
				else
					arguments = new string[] { fileDlg.FileName };
			}
			return arguments;
		}
		#endregion
	}
}
