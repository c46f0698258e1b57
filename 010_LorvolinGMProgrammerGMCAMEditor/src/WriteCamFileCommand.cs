/*
 * Menu command that exports the current CAM object to a .gmcam file. CreateBatchArguments asks for
 * the path through a save dialog. ExecuteBatch passes the CAM object, requested with true, to
 * ASCIICAMhelper.WriteCamFile, shows an error if the write fails or throws, and finally writes the
 * object back through the object manager if it is marked for modification.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;
using System.ComponentModel.Design;
using _3S.ElreVia.Core.Objects;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Controls.MessageBoxes;
using _3S.ElreVia.CAMObject;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    ///Write CAMFile メニューなどに対応する処理
    /// </summary>
    [TypeGuid("{4793DB10-6890-4371-A0C5-5DFCA54822AC}")]
    [_3S.ElreVia.Core.OnlineHelp.AssociatedOnlineHelpTopic("core.CAMEditor.CAM.chm::/writecamonlinefile.htm")]
    [_3S.ElreVia.Core.OnlineHelp.AssociatedOnlineHelpTopic("codesys_softmotion.chm::/_sm_cmd_write_cam_online_file.htm")]    
    public class WriteCamFileCommand : IStandardCommand
    {
        public string[] BatchCommand
        {
            get 
            {
                return null;
            }
        }

        public Guid Category
        {
            get 
            {
                return CAMCommandCategory.Guid;
            }
        }

        public string Description
        {
            get 
            {
                return Properties.Resources.WriteCamDescription; ;
            }
        }

        /// <summary>
        /// Enabled only while the current CAM object is an IGMCAMObject.
        /// </summary>
        public bool Enabled
        {
            get 
            {
                return (ASCIICAMhelper.GetCAMObject(false) is Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMObject);
            }
        }

        /// <summary>
        /// No icon, since SmallIcon returns null.
        /// </summary>
        public Icon LargeIcon
        {
            get
            {
                return this.SmallIcon;
            }
        }

        public string Name
        {
            get
            {
                return Properties.Resources.WriteCamFile;
            }
        }

        public Icon SmallIcon
        {
            get 
            {
                return null;
            }
        }

        public string ToolTipText
        {
            get 
            {
                return this.Name;
            }
        }

        public void AddedToUI()
        {

        }

        public void RemovedFromUI()
        {

        }

        public void ExecuteBatch(string[] arguments)
        {
            // A null array throws here, while an empty one, as returned when the dialog is
            // cancelled, is ignored.
            if (arguments == null)
                throw new ArgumentNullException("arguments");
            if (arguments.Length < 1)
                return;
            if (arguments.Length > 1)
                throw new BatchTooManyArgumentsException(this.BatchCommand, arguments.Length, 1); 
            string path = arguments[0];
            ASCIICAMhelper helper = new ASCIICAMhelper(); 
            // Requested with true, unlike in the ASCII command; the finally block then passes the
            // object to SetObject if it is marked to modify.
            ICAMObject cam = ASCIICAMhelper.GetCAMObject(true); 
            try
            {
                if (helper.WriteCamFile(cam, path))
                {
                    return;
                }
                // This is shown when WriteCamFile returns false. An exception shows its own
                // message, and the finally block still runs.
                DisplayMessage.Error(Properties.Resources.ExportNotSuccessful);
            }
            catch (Exception ex) 
            {
                // Exceptions from the write become an error message instead of leaving the
                // command.
                DisplayMessage.Error(ex.Message);
            }
            finally
            {
                // Runs on success, failure and exception alike; a null cam skips it.
                if (cam != null && cam.MetaObject.IsToModify)
                    APEnvironment.ObjectMgr.SetObject(cam.MetaObject, true, null);  
            } 
        }

        /// <summary>
        /// Hidden in context menus; elsewhere visible exactly when enabled.
        /// </summary>
        public bool IsVisible(bool bContextMenu)
        {
            if (!bContextMenu)
                return this.Enabled;
            return false;
        }

        public string[] CreateBatchArguments()
        {
            string title = Properties.Resources.WriteCamFileTitle; 
            SaveFileDialog save = new SaveFileDialog(); 
            ICAMObject cam = ASCIICAMhelper.GetCAMObject(false);
            if (cam!=null)
                save.FileName = cam.Name + ".gmcam"; 
            save.DefaultExt = ".gmcam"; 
            save.Filter = "GMCam files (*.gmcam)|*.gmcam";
            save.Title = title; 
            // Starts as an empty array, so a cancelled dialog yields no arguments and ExecuteBatch
            // returns without writing.
            string[] ret = new string[0]; 
            if(save.ShowDialog()==DialogResult.OK)
                ret = new string[] { save.FileName };
            return ret;                            
        }
    }
}
