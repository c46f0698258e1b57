using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.ProjectArchive;
using _3S.ElreVia.Refactoring;
using Lorvolin.GMProgrammer.GMCommon;
using System;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMObjectManagement {
    [TypeGuid("{0C1C74A2-5030-4414-99DE-99A8B4EF3971}")]
    public class GMPropertiesCommand : GMEditCommandBase, ICustomizedStandardCommand {
        public override Guid OriginalCommandGuid {
            get => GMProgrammerGuidDefine.GUIDPROPERTIESCOMMAND;
        }

        public override bool GetEnabled(ICommand originalCommand) {
            return originalCommand.Enabled;
        }
        public override bool IsVisible(bool bContextMenu, ICommand originalCommand) {
            IProject t4mProject = SystemInstances.Engine.Projects.PrimaryProject;
            if(t4mProject != null) {
                ISVNode[] selectedNodes = t4mProject.SelectedSVNodes;
                // A missing or multiple selection skips the version test and falls through to the
                // original's visibility.
                if(selectedNodes == null || selectedNodes.Length != 1) {
                    // 何もしない
                } else {

                    // 1.4.0.1以前なら、PLC_Configurationの表示を抑止
                    if(!GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 2, 0)) && selectedNodes[0].Name == "Application") {
                        return false;
                    }
                }
            }

            return originalCommand.IsVisible(bContextMenu);
        }

        public override void ExecuteBatch(string[] arguments, ICommand originalCommand) {
            ISVNode node = GMStructuredViewHelper.GetSelectedNode();
            if(node != null && !GMCommonUtil.CheckCanReNameObject(node.GetObjectToRead())) {
                // Service, context and operation are all looked up by GUIDs from
                // GMProgrammerGuidDefine, giving the navigator context and the rename-objects
                // operation.
                IRefactoringService refactoringService = ComponentManager.Singleton.CreateInstance<IRefactoringService>(GMProgrammerGuidDefine.GUIDREFACTORINGSERVICE);
                IRefactoringConfiguration refactoringConfiguration = refactoringService.Configuration;
                IAutomaticRefactoringOperationContext context = refactoringConfiguration.ContextByGuid(GMProgrammerGuidDefine.GUIDNAVIGATOR);
                IAutomaticRefactoringOperationInfo operation = refactoringConfiguration.OperationByGuid(GMProgrammerGuidDefine.GUIDONRENAMINGOBJECTS);
                // The prior state is kept so that the finally block restores it exactly, instead
                // of forcing the operation back on.
                bool wasEnabled = refactoringConfiguration.IsEnabled(context, operation);
                refactoringConfiguration.SetEnabled(context, operation, false);
                try {
                    // Both tests check the object's runtime type against IApplicationObject.
                    if(node.GetObjectToRead().Object is IApplicationObject && typeof(IApplicationObject).IsAssignableFrom(node.GetObjectToRead().Object.GetType())) {
                        int handle = -1;
                        Guid guid = Guid.Empty;
                        // With two or more arguments, the first must parse as an int handle and
                        // the second as a GUID naming an existing object; for example, {"abc",
                        // ...} fails the int parse and throws.
                        if(arguments.Length >= 2 && (!int.TryParse(arguments[0], out handle) || !Guid.TryParse(arguments[1], out guid) || !APEnvironment.ObjectMgr.ExistsObject(handle, guid))) {
                            throw new BatchExecutionException(new string[] { "frame", "properties" }, "Object not existing");
                        }
                        // With no arguments, the handle and GUID come from the selected node
                        // instead.
                        if(arguments.Length == 0 && node != null) {
                            handle = node.ProjectHandle;
                            guid = node.ObjectGuid;
                        }
                        // Exactly one argument sets neither value, so handle stays -1 and the
                        // method returns without a dialog; the finally block still restores
                        // refactoring.
                        if(handle <= -1 || !(guid != Guid.Empty)) {
                            return;
                        }
                        PropertiesDialog editor = new PropertiesDialog(GMCommon.SpecifiedObject.APPLICATION);
                        editor.Editor.SetObject(handle, guid);
                        editor.Editor.Reload();
                        // An optional third argument names the tab to open first.
                        if(arguments.Length == 3 && !string.IsNullOrEmpty(arguments[2])) {
                            editor.SetActiveTab(arguments[2]);
                        }
                        // The editor is registered before it is shown, then saved with true only
                        // for OK, then closed, so the manager tracks it for the whole dialog.
                        APEnvironment.Engine.EditorManager.AddEditor(editor);
                        Form form = editor.Form;
                        DialogResult result = form.ShowDialog(APEnvironment.FrameForm);
                        APEnvironment.Engine.EditorManager.SaveEditor(editor, result == DialogResult.OK);
                        APEnvironment.Engine.EditorManager.CloseEditor(editor);
                    } else {
                        // Non-application objects still run here with the refactoring operation
                        // switched off.
                        originalCommand.ExecuteBatch(arguments);
                    }
                } finally {
                    refactoringConfiguration.SetEnabled(context, operation, wasEnabled);
                }
            } else {
                // Nodes that pass the rename check, and the case with no selection, run the
                // original unchanged with refactoring untouched.
                originalCommand.ExecuteBatch(arguments);
            }
        }
    }
}
