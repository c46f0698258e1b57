/*
 * Implements ICustomizedStandardCommand directly, without GMEditCommandBase, for the file-open
 * command. Every name, icon, state and UI hook simply forwards to the original command. Only
 * argument creation is replaced: CreateBatchArguments asks for a file with an open-file dialog,
 * and ExecuteBatch runs the original only when every argument has been filled in. The two must run
 * in that order, because the null entries left by a cancelled dialog are what make the open step
 * do nothing.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ProjectArchive;
using Lorvolin.GMProgrammer.GMCommon;
using System;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMObjectManagement {
    [TypeGuid("{C9E7E365-4F1D-4954-B7D2-F95487AA6967}")]
    public class GMOpenProjectCommand : ICustomizedStandardCommand {
        public Guid OriginalCommandGuid {
            get => GMProgrammerGuidDefine.GUIDFILEOPENCOMMAND;
        }

        public Guid GetCategory(ICommand originalCommand) {
            return originalCommand.Category;
        }

        public string GetName(ICommand originalCommand) {
            return originalCommand.Name;
        }

        public string GetDescription(ICommand originalCommand) {
            return originalCommand.Description;
        }

        public string GetToolTipText(ICommand originalCommand) {
            return originalCommand.ToolTipText;
        }

        public System.Drawing.Icon GetSmallIcon(ICommand originalCommand) {
            return originalCommand.SmallIcon;
        }

        public System.Drawing.Icon GetLargeIcon(ICommand originalCommand) {
            return originalCommand.LargeIcon;
        }

        public String[] GetBatchCommand(ICommand originalCommand) {
            return originalCommand.BatchCommand;
        }

        public bool GetEnabled(ICommand originalCommand) {
            return originalCommand.Enabled;
        }

        public bool IsVisible(bool bContextMenu, ICommand originalCommand) {
            return originalCommand.IsVisible(bContextMenu);
        }

        public void AddedToUI(ICommand originalCommand) {
            originalCommand.AddedToUI();
        }
        public virtual void RemovedFromUI(ICommand originalCommand) {
            originalCommand.RemovedFromUI();
        }

        public virtual string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand) {
            // The array starts as three nulls; they stay null unless the dialog returns OK.
            string[] arguments = new string[3];
            OpenFileDialog dlg = new OpenFileDialog() {
                Title = GMCommon.Properties.Resources.DIALOG_TITLE_OPEN_PROJECT,
                Filter = GMCommon.Properties.Resources.FILE_FILTER_OPEN_PROJECT,
                ShowReadOnly = true
            };
            // The dialog is owned by the main frame form, so it is modal to the main window.
            if(dlg.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK) {
                arguments[0] = dlg.FileName;
                // The second argument is always the string form of Guid.Empty, whatever file is
                // chosen.
                arguments[1] = Guid.Empty.ToString();
                // ShowReadOnly makes the read-only checkbox visible; its state is passed on as the
                // text "True" or "False".
                if(dlg.ReadOnlyChecked) {
                    arguments[2] = "True";
                } else {
                    arguments[2] = "False";
                }
            }
            return arguments;
        }

        public virtual void ExecuteBatch(string[] arguments, ICommand originalCommand) {
            // Array.IndexOf returns -1 only when no entry is null; a cancelled dialog gives {null,
            // null, null}, so IndexOf returns 0 and nothing is opened.
            if(Array.IndexOf(arguments, null) == -1) {
                originalCommand.ExecuteBatch(arguments);
            }
        }
    }
}
