/*
 * Replaces a standard command, identified by OriginalCommandGuid, and forwards every UI query to
 * the original while supplying its own batch execution. ExecuteBatch loads the archive named by
 * its single argument and keeps only items whose category has one specific runtime type. It shows
 * the extract dialog while a timer disables the device combobox, then closes the current project,
 * extracts into the chosen folders and opens the result. The archive is opened twice, once to read
 * its contents and once to extract, and the stream is closed in between. Errors raised after the
 * argument checks go to the message service.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.ProjectArchive;
using _3S.ElreVia.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Lorvolin.GMProgrammer.GMProjectArchive.Properties;

namespace Lorvolin.GMProgrammer.GMProjectArchive
{
    [TypeGuid("{A45D9A2A-D048-4DB8-B398-C413B74B2790}")]
    public class ExtractArchiveCommand : ICustomizedStandardCommand
    {
        /// <summary>
        /// Its Tick handler is attached in ExecuteBatch and removed in the finally block.
        /// </summary>
        private Timer timer = new Timer();
        static readonly Guid GUIDFILEOPENCOMMAND = new Guid("{9D09E965-6254-46fd-9C21-B27FD2E97B52}");
        static readonly Guid GUIDFILECLOSECOMMAND = new Guid("{7B7D5056-5CD3-4132-9E49-D64781BF4A7C}");

        /// <summary>
        /// Returns a new Guid on each call, but always with the same value, so comparisons by value
        /// hold.
        /// </summary>
        public  Guid OriginalCommandGuid
        {
            get { return new Guid("{82CFEC92-88B8-4c43-803D-839D2905E589}"); }
        }

        public void AddedToUI(ICommand originalCommand)
        {
			originalCommand.AddedToUI();
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            return originalCommand.CreateBatchArguments();
        }

        /// <summary>
        /// Requires exactly one argument, the archive path, and an interactive frame. These checks
        /// throw before the try block, so the caller receives the exceptions rather than the
        /// message service.
        /// </summary>
        public void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            if (arguments == null)
                throw new ArgumentNullException("arguments");
            if (arguments.Length < 1)
                throw new BatchTooFewArgumentsException(originalCommand.BatchCommand, arguments.Length, 1);
            if (arguments.Length > 1)
                throw new BatchTooManyArgumentsException(originalCommand.BatchCommand, arguments.Length, 1);

            if (Engine.Frame == null)
                throw new BatchInteractiveException(originalCommand.BatchCommand);

            IProjectArchiveService5 archiveService = ComponentManager.Singleton.CreateInstance<IProjectArchiveService>(new Guid("{F23B52AD-F5EC-4785-BC13-F1FB7F998DB5}")) as IProjectArchiveService5;
           
            // no using here: the archive file is opened again for extraction, so the stream is closed explicitly before.
            AuthFileStream fsRead = null;
            
            try
            {
                // Open archive file
                fsRead = AuthFile.OpenRead(arguments[0]);

                // Load archive file contents 
                string stFilePathRelative;
                IEnumerable<IProjectArchiveItem> items;
                IEnumerable<string> additionalFiles;
                string stBackup;
                // Fills the relative project path, the item list, the additional files and the
                // backup entry from the open stream.
                archiveService.LoadArchiveFile(fsRead, out stFilePathRelative, out items, out additionalFiles, out stBackup);

                // Close the stream, the archive file is opened again for extraction
                fsRead.Close();
                fsRead = null;

                List<IProjectArchiveItem> archiveItem = new List<IProjectArchiveItem>();
                foreach (var item in items.ToList())
                {
                    // Filters by the category's full runtime type name, so only categories of
                    // exactly that type reach the dialog.
                    if (item.Category.GetType().ToString().Equals("_3S.ElreVia.LibManObject.ProjectArchiveCategory"))
                    {
                        archiveItem.Add(item);
                    }
                }

                timer.Interval = 250; // Disable the device combobox of the extract dialog while it is shown
                // Attached before the dialog call because the ticks must fire while
                // SelectArchiveContentsToExtract is showing the dialog.
                timer.Tick += GetExtractProjectArchiveAdvancedDialog;
                timer.Enabled = true;
 
                string stDestinationPath1;
                string stDestinationPath2;
                string stDestinationPath3;
                IEnumerable<IProjectArchiveItem> itemsToExtract;
                IDictionary<string, string> fileToFile;

                // Any result other than OK ends the command before the current project is closed.
                if (archiveService.SelectArchiveContentsToExtract(FrameForm, arguments[0], stFilePathRelative, archiveItem, additionalFiles, stBackup, 
                                                                       out stDestinationPath1, out stDestinationPath2, out stDestinationPath3, out itemsToExtract, out fileToFile) != DialogResult.OK)
                {
                    return;
                }

                // Close current project (and library repository) if there's any
                if (Engine.Projects.PrimaryProject != null && Engine.CommandManager is ICommandManager2)
                {
                    ((ICommandManager2)Engine.CommandManager).ExecuteCommand(ExtractArchiveCommand.GUIDFILECLOSECOMMAND, new string[] {});
                   
                    // Extraction is cancelled if closing project is cancelled
                    if (Engine.Projects.PrimaryProject != null)
                    {
                        return;
                    }
                }

                // Open archive file for reading (again)
                fsRead = AuthFile.OpenRead(arguments[0]);
                
                // On a false result the command stops without opening a project; the three
                // destination paths come from the dialog.
                if (!archiveService.ExtractArchiveFile(fsRead, stDestinationPath1, stDestinationPath2, stDestinationPath3, itemsToExtract, fileToFile, new NotifyHandler()))
                {
                    return;
                }
                // Only the first destination path is opened, and only when the dialog set it.
                if (stDestinationPath1 != null && Engine.CommandManager is ICommandManager2)
                {
                    ((ICommandManager2)Engine.CommandManager).ExecuteCommand(ExtractArchiveCommand.GUIDFILEOPENCOMMAND, new string[] { stDestinationPath1 });
                }
            }
            catch (Exception ex)
            {
                // Reported with the exception attached; the finally block still removes the
                // handler and closes the stream.
                SystemInstances.MessageService.Error(ex.Message, "ExtractArchiveError", new object[] { ex });
            }
            finally
            {
                timer.Tick -= GetExtractProjectArchiveAdvancedDialog;

                // Closes the second stream on every exit, and the first stream too if loading
                // threw before it was closed.
                if (fsRead != null)
                {
                    fsRead.Close();
                }
            }
        }

        public string[] GetBatchCommand(ICommand originalCommand)
        {
            return originalCommand.BatchCommand;
        }

        public Guid GetCategory(ICommand originalCommand)
        {
            return originalCommand.Category;
        }

        public string GetDescription(ICommand originalCommand)
        {
            return originalCommand.Description;
        }

        public bool GetEnabled(ICommand originalCommand)
        {
            return originalCommand.Enabled;
        }

        public Icon GetLargeIcon(ICommand originalCommand)
        {
            return originalCommand.LargeIcon;
        }

        public string GetName(ICommand originalCommand)
        {
            return originalCommand.Name;
        }

        public Icon GetSmallIcon(ICommand originalCommand)
        {
            return originalCommand.SmallIcon;
        }

        public string GetToolTipText(ICommand originalCommand)
        {
            return originalCommand.ToolTipText;
        }

        public bool IsVisible(bool bContextMenu, ICommand originalCommand)
        {
            return originalCommand.IsVisible(bContextMenu);
        }

        public void RemovedFromUI(ICommand originalCommand)
        {
			originalCommand.RemovedFromUI();
        }

        /// <summary>
        /// Runs on each tick. Once the active form's type name contains the AdvancedDialog resource
        /// text, it uses reflection to find the non-public instance field named by the
        /// DeviceComboBox resource and disables that combobox. Because it repeats on every tick,
        /// the box is disabled again if the dialog re-enables it.
        /// </summary>
        private void GetExtractProjectArchiveAdvancedDialog(object sender, EventArgs e)
        {
            // ActiveForm is null when no form of the application is active, and then the tick does
            // nothing.
            Form form = Form.ActiveForm;
            if (form != null && form.GetType().ToString().Contains(Resources.AdvancedDialog))
            {
                Type type = form.GetType();
                FieldInfo[] fieldInfos = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (var fieldInfo in fieldInfos)
                {
                    if (fieldInfo.Name.Equals(Resources.DeviceComboBox))
                    {
                        object value = fieldInfo.GetValue(form);
                        if (((ComboBox)value).Enabled)
                        {
                            ((ComboBox)value).Enabled = false;
                        }
                    }
                }
            }
        }
    }
}
