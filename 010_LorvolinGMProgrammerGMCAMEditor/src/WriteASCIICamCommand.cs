/*
 * Menu command that writes the current CAM, sampled at a chosen number of points, to an ASCII text
 * file. CreateBatchArguments asks for the target path and point count and returns them as strings.
 * ExecuteBatch then parses them, hands the CAM object to ASCIICAMhelper.WriteASCIIFile and shows
 * an error message if the write reports failure.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;
using System.Windows.Forms;
using _3S.ElreVia.Controls.MessageBoxes;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    ///Write ASCII cam メニューなどに対応する処理
    /// </summary>
    [TypeGuid("{FE35111C-7B18-4825-9C1B-30942D0DEA5F}")]
    [_3S.ElreVia.Core.OnlineHelp.AssociatedOnlineHelpTopic("core.CAMEditor.CAM.chm::/writecamdataintoasciitable.htm")]
    [_3S.ElreVia.Core.OnlineHelp.AssociatedOnlineHelpTopic("codesys_softmotion.chm::/_sm_cmd_write_cam_data_into_ascii_table.htm")]
    public class WriteASCIICamCommand : IStandardCommand
    {
        /// <summary>
        /// No icon is shown, as SmallIcon returns null.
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
                return Properties.Resources.WriteASCIICam;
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
                return Properties.Resources.WriteASCIICamDescription;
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

        public void AddedToUI()
        {
            
        }

        public void RemovedFromUI()
        {
            
        }

        public void ExecuteBatch(string[] arguments)
        {
            // Fewer than two arguments, including the null or empty array from a cancelled dialog,
            // makes the command do nothing.
            if (arguments == null || arguments.Length < 2)
                return; 
            if (arguments.Length > 2)
                throw new BatchTooManyArgumentsException(this.BatchCommand, arguments.Length, 2); 
            // arguments[1] must be an integer string, or int.Parse throws.
            if (!new ASCIICAMhelper().WriteASCIIFile(ASCIICAMhelper.GetCAMObject(false), arguments[0], int.Parse(arguments[1])))
                DisplayMessage.Error(Properties.Resources.CouldNotWriteASCIIFile);  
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
            string title = Properties.Resources.WriteASCIICam; 
            SaveFileDialog save = new SaveFileDialog(); 
            // The cast can give null, in which case the dialogs start without a suggested file
            // name or point count.
            ICAMObject3 cam = ASCIICAMhelper.GetCAMObject(false) as ICAMObject3; 
            if (cam != null)
                save.FileName = cam.Name + ".txt";

            save.DefaultExt = ".txt"; 
            save.Filter = "ASCII files (*.txt)|*.txt"; 
            save.Title = title; 
            // Cancelling the file dialog returns an empty array and cancelling the point dialog
            // leaves ret null; ExecuteBatch ignores both.
            string[] ret = null; 
            if (save.ShowDialog() == DialogResult.OK)
            {
                NumberPointsDialog pointsDialog = new NumberPointsDialog(); 
                // The point count is limited to 2 through 100000 and starts at the CAM's current
                // point count when one is available.
                pointsDialog.Min = 2;
                pointsDialog.Max = 100000;
                if (cam != null)
                {
                    pointsDialog.Value = cam.Properties.Points;
                }
                if (pointsDialog.ShowDialog(APEnvironment.FrameForm) == DialogResult.OK)
                    ret = new string[] { save.FileName, pointsDialog.Value.ToString() };
            }
            else
                ret = new string[0];
            return ret;
        }
    }
}
