using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMProgrammer.GMCommon;
using static _3S.ElreVia.Core.SystemInstances;
using System;
using System.Drawing;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.Core.Views;
using System.Windows.Forms;
using _3S.ElreVia.IECTextEditor;
using _3S.ElreVia.CFCObject;
using System.ComponentModel;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;

namespace Lorvolin.GMProgrammer.GMCFunctionblockGuidance
{
    /// <summary>
    /// Customized command for overriding command name of CODESYS "Smart Coding". 
    /// </summary>
    [TypeGuidAttribute("{959DC2FC-14FC-4AD5-A59A-2D89B9F6535D}")]
    public class FunctionBlockGuidanceCommand : ICustomizedStandardCommand
    {
        /// <summary>
        /// This is set as a side effect of GetImplementationObject, so ExecuteBatch and GetEnabled
        /// must call that first before reading it.
        /// </summary>
        protected IEditorView EditorView { get; set; } = null;

        /// <summary>
        /// Category of the replaced command.
        /// </summary>
        public Guid OriginalCommandGuid => GMProgrammerGuidDefine.GUIDINSERTCUSTOMBOX0;

        /// <summary>
        /// This function is called after the command has been added to the user interface
        /// </summary>
        /// <param name="originalCommand">The original command interface. Only standard commands can be customized.</param>
        public void AddedToUI(ICommand originalCommand)
        {
            originalCommand.AddedToUI();
        }

        /// <summary>
        /// This function creates batch command arguments for standard command.
        /// </summary>
        /// <param name="bInvokedByContextMenu">indicates whether the command was called using a context menu</param>
        /// <param name="originalCommand">The original command interface. Only standard commands can be customized</param>
        /// <returns>The original command's batch arguments in the smart coding editor, otherwise an empty array.</returns>
        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            // Only the ladder (NWL) editor forwards to the replaced command's arguments; the other
            // editors run with none.
            return (GetImplementationObject() == GMProgrammerDefine.EditorImplementation.SMART)
                ? originalCommand.CreateBatchArguments()
                : new string[] { };
        }

        /// <summary>
        /// Shows the FBGuidance and add the value to the editor.
        /// </summary>
        /// <param name="arguments">The Batch Command argument.</param>
        /// <param name="originalCommand">The Object which is from overriding command.</param>
        public void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            FunctionBlockGuidance fbGuidance = null;
            try
            {
                GMProgrammerDefine.EditorImplementation editorImplementation = GetImplementationObject();
                if (editorImplementation == GMProgrammerDefine.EditorImplementation.None)
                {
                    return;
                }
                else
                {
                    // innerLogic (the EN/ENO choice) is offered only where it is used: CFC and ladder.
                    var innerLogic = (editorImplementation != GMProgrammerDefine.EditorImplementation.ST);
                    fbGuidance = new FunctionBlockGuidance(EditorView.Editor.ProjectHandle, EditorView.Editor.ObjectGuid, innerLogic, editorImplementation);
                }

                // Displays the dialog and save to FunctionBlock class
                if (fbGuidance.ShowDialog() == DialogResult.OK)
                {
                    var instanceName = fbGuidance.GetFunctionBlock.InstanceName;
                    string functionBlockName = fbGuidance.GetFunctionBlock.FunctionBlockName;
                    string returnName;

                    if (fbGuidance.GetFunctionBlock.Type == Operator.Conversion)
                    {
                        // For conversion operators only the text before the first '.' is declared;
                        // for example, "INT_TO_REAL.x" becomes "INT_TO_REAL".
                        int tempIndex = functionBlockName.IndexOf(".");
                        if (tempIndex >= 0)
                        {
                            functionBlockName = functionBlockName.Substring(0, tempIndex).Trim();
                        }
                    }

                    // AutoDeclare may return a different instance name, and the inserted code must
                    // use the returned one, so it is written back before insertion.
                    GMCommon.GMCommonUtil.AutoDeclare(EditorView.Editor.ProjectHandle, instanceName, functionBlockName, editorImplementation, out returnName);
                    fbGuidance.GetFunctionBlock.InstanceName = returnName;

                    switch (editorImplementation)
                    {
                        case GMProgrammerDefine.EditorImplementation.ST:
                            // Add the selection guidance character into ST editor.
                            ProgramUtil.AddFunctionBlockForSTEditor(EditorView.Editor, fbGuidance.GetFunctionBlock);
                            break;
                        case GMProgrammerDefine.EditorImplementation.CFC:
                            // Add the selection guidance character into CFC editor.
                            ProgramUtil.AddFunctionBlockForCFCEditor(EditorView.Editor, fbGuidance.GetFunctionBlock);
                            break;
                        case GMProgrammerDefine.EditorImplementation.SMART:
                            {
                                // Adjust the command event for current NWL smart coding.
                                ProgramUtil.AddFunctionBlockForNWLEditor(EditorView.Editor, fbGuidance.GetFunctionBlock, originalCommand, arguments);
                            }
                            break;
                    }
                    // The dialog is disposed only on OK, so a cancelled dialog is not disposed on
                    // this path.
                    fbGuidance.Dispose();
                }
            }
            catch
            {
                fbGuidance?.Dispose();
                // Any failure, including one from the insertion step, is replaced by this general
                // exception and the original exception is lost.
                throw new Exception("Failed to start function block guidance.");
            }
        }

        /// <summary>
        /// With the depending on the original command, Get the FB Guidance command's execute arguments.
        /// </summary>
        /// <param name="originalCommand">The object which is from overriding command.</param>
        /// <returns>Execute arguments.</returns>
        public string[] GetBatchCommand(ICommand originalCommand)
        {
            return (GetImplementationObject() == GMProgrammerDefine.EditorImplementation.SMART)
                ? originalCommand.BatchCommand
                : new string[] { };
        }

        /// <summary>
        /// Gets the category of the gamma guidance command.
        /// </summary>
        /// <param name="originalCommand">The object which is from overriding command.</param>
        /// <returns>Gamma guidance command's category.</returns>
        public Guid GetCategory(ICommand originalCommand)
        {
            return GMProgrammerGuidDefine.GUIDSMARTCODINGCOMMANDCATEGORY;
        }

        /// <summary>
        /// Gets the description of the gamma guidance command.
        /// </summary>
        /// <param name="originalCommand">The object which is from overriding command.</param>
        /// <returns>Gamma guidance command's description.</returns>
        public string GetDescription(ICommand originalCommand)
        {
            return string.Format(GMCommon.Properties.Resources.COMMAND_DESCRIPTION, GMCommon.Properties.Resources.COMMAND_NAME_FUNCTIONBLOCKGUIDANCE);
        }

        /// <summary>
        /// Gets the method specifying whether the command is actually enabled.
        /// </summary>
        /// <param name="originalCommand">The object which is from overriding command.</param>
        /// <returns>True or False.</returns>
        public bool GetEnabled(ICommand originalCommand)
        {
            // In the ladder editor the replaced command decides. In the block-diagram editor a box
            // cell must be selected, and every editor also needs a focused, enabled
            // input-assistant target and an open primary project.
            var editor = GetImplementationObject();
            var cfccheck = true;
            if (editor == GMProgrammerDefine.EditorImplementation.None)
            {
                return false;
            }
            else if (editor == GMProgrammerDefine.EditorImplementation.SMART)
            {
                // Enabled for ladder coding only like coiled and contact
                return originalCommand.Enabled;
            }
            else if (editor == GMProgrammerDefine.EditorImplementation.CFC)
            {
                cfccheck = (ProgramUtil.GetCFCBoxElementCell(EditorView.Editor) != null);
            }

            IInputAssistantTarget target = UIHelper.GetFirstFocusedUiElement<IInputAssistantTarget>();
            if ((Engine.Frame != null) && (target != null) && (target.IsEnabled) && (Engine.Projects.PrimaryProject != null) && cfccheck)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the icon shown on command buttons.
        /// </summary>
        /// <param name="originalCommand">The object which is from overriding command.</param>
        /// <returns>Large bitmap of command.</returns>
        public Icon GetLargeIcon(ICommand originalCommand)
        {
            return GMCommon.Properties.Resources.FunctionblockGuidance;
        }

        /// <summary>
        /// Gets the name of the command shown to the user.
        /// </summary>
        /// <param name="originalCommand">The object which is from overriding command.</param>
        /// <returns>The command name.</returns>
        public string GetName(ICommand originalCommand)
        {
            return GMCommon.Properties.Resources.COMMAND_NAME_FUNCTIONBLOCKGUIDANCE + "...";
        }

        /// <summary>
        /// Gets the icon shown on small command buttons.
        /// </summary>
        /// <param name="originalCommand">The object which is from overriding command.</param>
        /// <returns>Small bitmap of command.</returns>
        public Icon GetSmallIcon(ICommand originalCommand)
        {
            return GMCommon.Properties.Resources.FunctionblockGuidance;
        }

        /// <summary>
        /// Gets the text showing the tool-tip of the command.
        /// </summary>
        /// <param name="originalCommand">The object which is from overriding command.</param>
        /// <returns>The command name.</returns>
        public string GetToolTipText(ICommand originalCommand)
        {
            return GMCommon.Properties.Resources.COMMAND_NAME_FUNCTIONBLOCKGUIDANCE;
        }

        /// <summary>
        /// This function determines if the command or item associated with the command is visible.
        /// </summary>
        /// <param name="bContextMenu">if set to true the method is queriing for the context menu.</param>
        /// <param name="originalCommand">The object which is from overriding command.</param>
        /// <returns>True if the command is visible.</returns>
        public bool IsVisible(bool bContextMenu, ICommand originalCommand)
        {
            GMProgrammerDefine.EditorImplementation editorImplementation = GetImplementationObject();
            if (editorImplementation == GMProgrammerDefine.EditorImplementation.None)
            {
                return false;
            }
            else if (editorImplementation == GMProgrammerDefine.EditorImplementation.SMART)
            {
                return originalCommand.IsVisible(bContextMenu);
            }
            else if (editorImplementation == GMProgrammerDefine.EditorImplementation.ST)
            {
                IInputAssistantTarget target = UIHelper.GetFirstFocusedUiElement<IInputAssistantTarget>();
                if (target != null && target is IIECTextEditor)
                {
                    IIECTextEditor iecTextEditor = target as IIECTextEditor;
                    // Inside a POU editor the ST variant is hidden, so only the text editors of
                    // other objects show it.
                    if (iecTextEditor.Editor is _3S.ElreVia.POUEditor.IPOUEditor)
                    {
                        return false;
                    }
                }

                // In the ST editor the context menu shows the command only when an input-assistant
                // target has focus; it is always shown in the main menu.
                return !bContextMenu || target != null;
            }
            return !bContextMenu || UIHelper.GetFirstFocusedUiElement<IInputAssistantTarget>() != null;
        }

        /// <summary>
        /// This function is called after the command has been removed from the user interface
        /// </summary>
        /// <param name="originalCommand">The object which is from overriding command.</param>
        public void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }

        /// <summary>
        /// Gets the Editor's implementation GUID and determines which editor is available for using.
        /// </summary>
        /// <returns>Specific value of GMProgrammerDefine's EditorImplementation type</returns>
        private GMProgrammerDefine.EditorImplementation GetImplementationObject()
        {
            // View not opened
            if (Engine.Frame.ActiveView == null)
            {
                return GMProgrammerDefine.EditorImplementation.None;
            }

            // This caches the front editor view for later use by the other members.
            EditorView = Engine.Frame.EditorViewInFront;
            if (EditorView == null)
            {
                return GMProgrammerDefine.EditorImplementation.None;
            }

            // The result is not checked for null, so the front editor must refer to an existing
            // object.
            IMetaObject metaObj = ObjectMgr.GetObjectToRead(EditorView.Editor.ProjectHandle, EditorView.Editor.ObjectGuid);

            // Each supported object kind carries its own implementation; property objects and
            // unknown kinds give None, which disables and hides the command.
            if (metaObj.Object is _3S.ElreVia.POUObject.IPOUObject)
            {
                _3S.ElreVia.POUObject.IPOUObject pouObject = metaObj.Object as _3S.ElreVia.POUObject.IPOUObject;
                if (pouObject == null)
                {
                    return GMProgrammerDefine.EditorImplementation.None;
                }

                return SetImplementationObject(pouObject.Implementation);
            }
            else if (metaObj.Object is _3S.ElreVia.ActionObject.IActionObject)
            {
                _3S.ElreVia.ActionObject.IActionObject actionObject = metaObj.Object as _3S.ElreVia.ActionObject.IActionObject;
                if (actionObject == null)
                {
                    return GMProgrammerDefine.EditorImplementation.None;
                }

                return SetImplementationObject(actionObject.Implementation);
            }
            else if (metaObj.Object is _3S.ElreVia.TransitionObject.ITransitionObject)
            {
                _3S.ElreVia.TransitionObject.ITransitionObject transitionObject = metaObj.Object as _3S.ElreVia.TransitionObject.ITransitionObject;
                if (transitionObject == null)
                {
                    return GMProgrammerDefine.EditorImplementation.None;
                }

                return SetImplementationObject(transitionObject.Implementation);
            }
            else if (metaObj.Object is _3S.ElreVia.PropertyObject.IPropertyObject)
            {
                // Property objects themselves are not supported.
                return GMProgrammerDefine.EditorImplementation.None;
            }
            else if (metaObj.Object is _3S.ElreVia.PropertyObject.IPropertyAccessorObject)
            {
                _3S.ElreVia.PropertyObject.IPropertyAccessorObject propertyAccessorObject = metaObj.Object as _3S.ElreVia.PropertyObject.IPropertyAccessorObject;
                if (propertyAccessorObject == null)
                {
                    return GMProgrammerDefine.EditorImplementation.None;
                }

                return SetImplementationObject(propertyAccessorObject.Implementation);
            }
            else if (metaObj.Object is _3S.ElreVia.MethodObject.IPOUMethodObject)
            {
                _3S.ElreVia.MethodObject.IPOUMethodObject methodObject = metaObj.Object as _3S.ElreVia.MethodObject.IPOUMethodObject;
                if (methodObject == null)
                {
                    return GMProgrammerDefine.EditorImplementation.None;
                }

                return SetImplementationObject(methodObject.Implementation);
            }
            return GMProgrammerDefine.EditorImplementation.None;
        }

        /// <summary>
        /// According the implementation object, to  identify the corresponding program logic.
        /// </summary>
        /// <param name="implementationObject">Editor's implementation class type object.</param>
        /// <returns>The corresponding editor implementation.</returns>
        private GMProgrammerDefine.EditorImplementation SetImplementationObject(_3S.ElreVia.ImplementationObject.IImplementationObject implementationObject)
        {
            if (implementationObject is _3S.ElreVia.STObject.ISTImplementationObject)
            {
                return GMProgrammerDefine.EditorImplementation.ST;
            }
            else if (implementationObject is _3S.ElreVia.NWLObject.INWLImplementationObject)
            {
                return GMProgrammerDefine.EditorImplementation.SMART;
            }
            else if (implementationObject is ICFCImplementationObject)
            {
                return GMProgrammerDefine.EditorImplementation.CFC;
            }
            return GMProgrammerDefine.EditorImplementation.None;
        }
    }
}
