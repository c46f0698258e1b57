/*
 * Edits one task object: its kind, interval, event or status variable, priority, watchdog and the
 * ordered list of POU calls. SetObject stores the project handle and guid and calls Refill, which
 * sets TaskType from the task's parent node in the device navigator and fills every control. Each
 * control change goes through TaskObjectValueChanged or WatchdogValueChanged, which get a
 * modifiable copy through GetObjectToModify, write to it, commit with Save(true) and refill after
 * the commit. The metaObject field is the shared cache for the read or modifiable object, and Save
 * empties it. Interval edits are checked against device limits, and fixed-list cycles are also
 * copied to the ECATMASTER object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.ApplicationObject;
using System.Linq;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMTaskEditor
{
    [TypeGuid("{0CFB36E8-8603-42FB-A377-6E0C9E64AA43}")]
    public partial class GMTaskEditor : UserControl, IEditorView, IEditor, IPrintable
    {
        #region Member variables
      
        /// <summary>
        /// Caches the object this editor works on: the read object, or the modifiable copy once
        /// GetObjectToModify has run. Null means the next read fetches it again. Save sets it back
        /// to null after a commit, and the handlers test for that null to decide whether to call
        /// Refill.
        /// </summary>
        private IMetaObject metaObject = null;
        /// <summary>
        /// The type of the component created from GUIDTASKEDITOR. It is used only as the type
        /// argument for the icon lookups in SmallIcon, LargeIcon and CreateItem. The component is
        /// created each time an editor is constructed, before the constructor body runs.
        /// </summary>
        private Type typeTaskEditor = ComponentManager.Singleton.CreateInstance<object>(GMProgrammerGuidDefine.GUIDTASKEDITOR).GetType();
        /// <summary>
        /// Lowest interval the device allows, in the unit shown in cmbCyclicUnit. CheckTime sets it
        /// and EditorLeave reads it. It stays 0 until CheckTime has computed a bound, and also for
        /// device types that have no limit.
        /// </summary>
        private int standardInterval = 0;

        /// <summary>
        /// Gets the project handle of the edited object
        /// </summary>
        public int ProjectHandle { get; private set; } = -1;

        /// <summary>
        /// Gets the guid of the edited object
        /// </summary>
        public Guid ObjectGuid { get; private set; } = Guid.Empty;

        /// <summary>
        /// The order of these members must match the order in which SetTypeItem adds items to
        /// cmbType, because the combo index is cast to and from this enum.
        /// </summary>
        private enum CmbTypeIndex
        {
            Cyclic,
            Event,
            Status,
            Freewheeling
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs a new instance of the TaskEditor class
        /// </summary>
        public GMTaskEditor()
        {
            // InitializeComponent must run first, because the fill methods below write into combo
            // boxes it creates. Field initializers, including typeTaskEditor used by SetTypeItem,
            // have already run at this point.
            InitializeComponent();

            // Each fill method clears its combo before adding items. This replaces the items the
            // designer loaded from resources with the literal strings that the rest of the class
            // compares against.
            SetTypeItem();
            SetCyclicUnitItem();
            SetWatchdogUnitItem();
            SetCyclicItem();
        }

        #endregion

        #region Public member functions

        /// <summary>
        /// Gets the IEditor
        /// </summary>
        public IEditor Editor 
        { 
            get { return this; } 
        }

        /// <summary>
        /// Gets the reference to the control for this view
        /// </summary>
        public Control Control 
        { 
            get { return this; } 
        }

        /// <summary>
        /// Gets the list of panes for this view
        /// </summary>
        public Control[] Panes 
        { 
            // The editor is its own only pane; a new one-element array is built on each call.
            get { return new Control[] { this }; }
        }

        /// <summary>
        /// Get the caption to be displayed for this view
        /// </summary>
        public string Caption
        {
            get
            {
                // Looked up on every read. It depends on SetObject having set ProjectHandle and
                // ObjectGuid, because their defaults of -1 and Guid.Empty name no object.
                return SystemInstances.ObjectMgr.GetMetaObjectStub(ProjectHandle, ObjectGuid).Name;
            }
        }

        /// <summary>
        /// Get a description to be used for a tool tip or something similar
        /// </summary>
        public string Description
        {
            get
            {
                // The object's full name, fetched from the object manager on each read.
                return SystemInstances.ObjectMgr.GetFullName(ProjectHandle, ObjectGuid);
            }
        }

        
        /// <summary>
        /// Get the small icon to be displayed for this view
        /// </summary>
        public Icon SmallIcon
        {
            get
            {
                // The icon is requested from the engine's resource manager with typeTaskEditor as
                // the type argument and a fixed resource name; LargeIcon does the same with a
                // different name.
                return SystemInstances.Engine.ResourceManager.GetIcon(typeTaskEditor, "_3S.CoDeSys.TaskEditor.Resources.TaskEditorSmallIcon.ico");
            }
        }

        /// <summary>
        /// Get the large icon to be displayed for this view
        /// </summary>
        public Icon LargeIcon
        {
            get
            {
                return SystemInstances.Engine.ResourceManager.GetIcon(typeTaskEditor, "_3S.CoDeSys.TaskEditor.Resources.TaskEditorLargeIcon.ico");
            }
        }

        /// <summary>
        /// Get the default docking position for this view
        /// </summary>
        public DockingPosition DefaultDockingPosition
        {
            get
            {
                return DockingPosition.Bottom;
            }
        }

        /// <summary>
        /// Get the possible docking positions for this view
        /// </summary>
        /// <remarks>Only DockingPosition.Bottom is allowed</remarks>
        public DockingPosition PossibleDockingPositions
        {
            get
            {
                // Same value as DefaultDockingPosition, so the bottom is the only position
                // offered.
                return DockingPosition.Bottom;
            }
        }

        /// <summary>
        /// task type
        /// </summary>
        internal GMProgrammerDefine.TaskDefault TaskType { get; private set; }

        #endregion

        #region IEditor implementation

        /// <summary>
        ///  This method assigns the editor to a specific object.
        /// </summary>
        /// <param name="nProjectHandle">The project handle of the object</param>
        /// <param name="objectGuid">The guid of the object</param>
        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            // The handle and guid must be set before anything else, because every lookup below
            // goes through them, including GetTaskConfigObjectToRead.
            this.ProjectHandle = nProjectHandle;
            this.ObjectGuid = objectGuid;
            // Clearing the cache makes GetObjectToRead fetch the newly assigned object instead of
            // keeping one from an earlier SetObject.
            this.metaObject = null;

            //Set the Interval text box of enabled in TaskConfiguration
            ITaskConfigObject2 configObject = (ITaskConfigObject2)GetTaskConfigObjectToRead();
            // The task configuration is the task's parent object. When it and its target info are
            // available, both watchdog boxes are bounded from 0 up to the target's limits before
            // Refill writes values into them. Without them, the ranges set in InitializeComponent
            // stay in effect.
            if (configObject != null)
            {
                ITargetTaskInfo7 targetTaskInfo = (ITargetTaskInfo7)configObject.GetITargetTaskInfo();
                if (targetTaskInfo != null)
                {
                    nudWatchdogTime.Minimum = 0;
                    nudWatchdogTime.Maximum = targetTaskInfo.WatchDogTimeMax;
                    nudWatchdogSensitivity.Minimum = 0;
                    nudWatchdogSensitivity.Maximum = targetTaskInfo.MaxWatchDogSensitivity;
                }
            }

            // Refill also sets TaskType, which the change handlers branch on.
            Refill();
            
            // commit default values or default settings
            if (this.metaObject != null && this.metaObject.IsToModify)
            {
                // Filling the controls can trigger the change handlers, which may fetch a
                // modifiable copy. If the cache still holds such a copy afterwards, it is
                // committed here, so the values written during filling are stored.
                Save(true);
            }
        }

        /// <summary>
        /// Determine if two object are equals
        /// </summary>
        /// <param name="obj">The object in compare</param>
        /// <returns> true, if both object are equal</returns>
        public override bool Equals(object obj)
        {
            // Two editors are equal when they edit the same object in the same project, whatever
            // the state of their controls. Null or an object of another type gives false.
            GMTaskEditor typedObj = obj as GMTaskEditor;

            if ((null != typedObj)
                && (ProjectHandle == typedObj.ProjectHandle)
                && (ObjectGuid == typedObj.ObjectGuid))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Compare two positions in the document
        /// </summary>
        /// <param name="nPosition1">The first postion to compare</param>
        /// <param name="nPosition2">The first postion to compare</param>
        /// <returns>
        /// less than zero		nPosition1 is located before nPosition2
        /// zero				nPositions 1 and nPosition2 refers to the same location in the document
        /// greater than zero	nPosition1 is located after nPosition2
        /// </returns>
        public int ComparePositions(long nPosition1, long nPosition2)
        {
            return -1;
        }

        /// <summary>
        /// Retrieves the position of the current text selection
        /// </summary>
        /// <param name="nPosition">If return value is true this parameter returns the position of the current selection</param>
        /// <param name="nLength">If the return value is true this parameter returns the length of the current selection</param>
        /// <remarks>
        /// If there is current no text selection this method will return false
        /// If there is a valid text selection this method will return true and out parameter pnPosition and pnLength will receive this text selection
        /// </remarks>
        public void GetSelection(out long nPosition, out int nLength)
        {
            // The position is a code for the focused field, not a text offset: 1 is type, 3
            // priority, 4 interval, 7 event or status, 13 watchdog time or unit, and 14
            // sensitivity. SelectToControl switches on the same codes, which lets Reload put focus
            // back. The length is the field's text length.
            if (this.ActiveControl == this.nudPriority)
            {
                nPosition = 3;
                nLength = this.nudPriority.Text.Length;
                return;
            }
            if (this.ActiveControl == this.cmbType)
            {
                nPosition = 1;
                nLength = this.cmbType.Text.Length;
                return;
            }
            if (this.ActiveControl == this.cmbCyclic)
            {
                nPosition = 4;
                nLength = this.cmbCyclic.Text.Length;
                return;
            }
            if (this.ActiveControl == this.nudCyclic)
            {
                nPosition = 4;
                nLength = this.nudCyclic.Text.Length;
                return;
            }
            if (this.ActiveControl == this.txtEvent)
            {
                nPosition = 7;
                nLength = txtEvent.Text.Length;
                return;
            }
            if (this.ActiveControl == this.txtStatus)
            {
                nPosition = 7;
                nLength = txtStatus.Text.Length;
                return;
            }
            if (this.ActiveControl == this.nudWatchdogTime)
            {
                nPosition = 13;
                nLength = nudWatchdogTime.Text.Length;
                return;
            }
            if (this.ActiveControl == this.cmbWatchdogUnit)
            {
                nPosition = 13;
                nLength = cmbWatchdogUnit.Text.Length;
                return;
            }
            if (this.ActiveControl == this.nudWatchdogSensitivity)
            {
                nPosition = 14;
                nLength = nudWatchdogSensitivity.Text.Length;
                return;
            }

            // Focus on any other control, or on none, gives position -1 with length 0.
            nPosition = -1;
            nLength = 0;
        }

        /// <summary>
        /// Marks a text range with a specific tag.
        /// </summary>
        public void Mark(long nPosition, int nLength, object tag)
        {
			// nothing to do here
        }

        /// <summary>
        /// Set the caret to a specific position in the view
        /// </summary>
        /// <param name="nPosition">The new position of the caret</param>
        /// <param name="nLength">If the length is not zero, then the text is also selected</param>
        public void Select(long nPosition, int nLength)
        {
            // A zero length also returns early, so a focused but empty field is not refocused. For
            // example, an empty priority box gives (3, 0) from GetSelection, and Reload then
            // leaves focus where it is.
            if ((nPosition == 0)
                || (nLength == 0)
                )
            {
                return;
            }
            
            long lPos;
            short shortPos;
            // SelectToControl receives the lPos part produced by PositionHelper.SplitPosition and
            // casts it to short for its switch.
            PositionHelper.SplitPosition(nPosition, out lPos, out shortPos);
            this.SelectToControl(lPos);
        }

        /// <summary>
        /// Unmark all markings of a specific tag
        /// </summary>
        public void UnmarkAll(object tag)
        {
			// nothing to do here
        }

        /// <summary>
        /// Check whether a command is supported by the view
        /// </summary>
        public bool CanExecuteStandardCommand(Guid commandGuid)
        {
            return true;
        }

        /// <summary>
        /// Execute a command
        /// </summary>
        public void ExecuteStandardCommand(Guid commandGuid)
        {
            return;
        }

        /// <summary>
        /// This method returns the object
        /// </summary>
        /// <returns>
        /// The object which is displayed or null if no file was assigned
        /// </returns>
        public IMetaObject GetObjectToRead()
        {
            // Loads the object lazily, once. While the cache holds the modifiable copy from
            // GetObjectToModify, this returns that copy, so reads inside the handlers see edits
            // that are not yet committed.
            if (this.metaObject == null)
            {
                this.metaObject = SystemInstances.ObjectMgr.GetObjectToRead(this.ProjectHandle, this.ObjectGuid);
            }

            return this.metaObject;
        }

        /// <summary>
        /// This method returns the object to modify
        /// </summary>
        /// <returns>
        /// The object which is displayed or null if no file was assigned
        /// </returns>
        public IMetaObject GetObjectToModify()
        {
            try
            {
                int nProjectHandle = this.ProjectHandle;
                Guid objectGuid = this.ObjectGuid;

                // The read object is loaded first, so that IsObjectToModify below has a non-null
                // object to test even on the first call.
                if (this.metaObject == null)
                {
                    this.metaObject = SystemInstances.ObjectMgr.GetObjectToRead(nProjectHandle, objectGuid);
                }

                // No modifiable copy is handed out while the owning application is logged in. The
                // error is shown and callers get null, which they take as the signal to restore
                // the control from the stored value.
                if (IsLoggedIn())
                {
                    SystemInstances.Engine.MessageService.Error("MsgTaskNotEditableInOnlineMode");
                    return null;
                }

                // When the cache already holds a modifiable copy, it is reused. This way the
                // several GetTaskToModify calls in one handler, such as the swap in
                // ToolMoveUp_Click, all edit the same instance.
                if (SystemInstances.ObjectMgr.IsObjectToModify(this.metaObject))
                {
                    return this.metaObject;
                }

                // Otherwise the cache is replaced by a fresh modifiable copy, which stays there
                // until Save commits it and clears the field.
                this.metaObject = SystemInstances.ObjectMgr.GetObjectToModify(nProjectHandle, objectGuid);
                return this.metaObject;
            }
            catch
            {
                // Any exception while fetching becomes null, which leads to the same revert path
                // as online mode.
                return null;
            }
        }

        /// <summary>
        /// Reloads the object from the document
        /// </summary>
        public void Reload()
        {
            // Clearing the cache makes Refill read the object again from the object manager.
            if (this.metaObject != null)
            {
                this.metaObject = null;
            }

            long position;
            int length;
            // The focused field is recorded before Refill rewrites the controls; Select restores
            // it afterwards from the same position code.
            GetSelection(out position, out length);

            Refill();

            Select(position, length);
        }

        /// <summary>
        /// Save the values in this control to the meta object.
        /// </summary>
        /// <param name="bCommit">Return value indicates whether calling change commit or not</param>
        public void Save(bool bCommit)
        {
            try
            {
                // Only a cached object in modify state, still confirmed by the object manager, is
                // written back. A read-only cache, or null, makes Save do nothing.
                if ((this.metaObject != null)
                    && this.metaObject.IsToModify)
                {
                    if (SystemInstances.ObjectMgr.IsObjectToModify(this.metaObject))
                    {
                        SystemInstances.ObjectMgr.SetObject(this.metaObject, bCommit, this.Editor);
                        // The cache is cleared only after SetObject returns. If SetObject throws,
                        // the exception is discarded and the cache keeps its value, so callers
                        // that test for null skip their Refill.
                        this.metaObject = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This method returns the task object
        /// </summary>
        /// <returns>
        ///  The object which is displayed or null if no file was assigned
        /// </returns>
        public ITaskObject GetTaskToRead()
        {
            // Casts the wrapped object directly, so the meta object must hold an ITaskObject.
            return (ITaskObject)this.GetObjectToRead().Object;
        }

        /// <summary>
        /// Creates a print painter for this editor for the given text range.
        /// </summary>
        /// <param name="nPosition">The start position of the first char which should be printed.</param>
        /// <param name="nLength">The length of the text to be printed</param>
        /// <returns>Reference to the print painter or null if there is no print urrently possible</returns>
        public IPrintPainter CreatePrintPainter(long nPosition, int nLength)
        {
            // GMTaskPrintPainter is built from this editor alone, whatever range is requested.
            return new GMTaskPrintPainter(this);
        }

        /// <summary>
        /// Trigger Input Assistant
        /// </summary>
        /// <param name="sender">The object that triggered the Input Assistant</param>
        /// <returns>The id of the selected Input Assistant entry or null if no entry was selected</returns>
        internal String TriggerInputAssistant(Object sender)
        {
            // The category depends on which control asked. Any sender other than the four buttons
            // leaves it null, and the method returns null without opening the assistant.
            IInputAssistantCategory inputAssistantCategory = null;

            // The event and status fields offer only variables of type class Bool or Bit. Warnings
            // are switched off, and OnEventVariableAccept filters each variable.
            if (sender == this.btnEvent || sender == this.btnStatus)
            {
                inputAssistantCategory = ComponentManager.Singleton.CreateInstance<IVariablesInputAssistantCategory>(GMProgrammerGuidDefine.GUIDVARIABLESINPUTASSISTANTCATEGORY);
                inputAssistantCategory.Name = GMCommon.Properties.Resources.INPUTASSISTANT_CATEGORY_NAME_VARIABLES;
                ((IVariablesInputAssistantCategory)inputAssistantCategory).typeClasses = new TypeClass[] { TypeClass.Bool, TypeClass.Bit };
                ((IVariablesInputAssistantCategory)inputAssistantCategory).SetFlag(CategoryFlags.SHOWWARNINGS, false);
                ((IVariablesInputAssistantCategory)inputAssistantCategory).CallbackVariable = OnEventVariableAccept;
            }

            // Adding or changing a call offers only PROGRAM POUs. InputHelpCallback filters each
            // signature, and the HIDEPUUNLINKABLEWITHTASK flag is set to false.
            if (sender == this.toolAddCall || sender == this.toolChangeCall)
            {
                inputAssistantCategory = ComponentManager.Singleton.CreateInstance<IPOUsInputAssistantCategory>(GMProgrammerGuidDefine.GUIDPOUSINPUTASSISTANTCATEGORY);
                inputAssistantCategory.Name = GMCommon.Properties.Resources.INPUTASSISTANT_CATEGORY_NAME_POUS;
                ((IPOUsInputAssistantCategory)inputAssistantCategory).POUTypes = new Operator[] { Operator.PROGRAM };
                ((IPOUsInputAssistantCategory)inputAssistantCategory).SetFlag(CategoryFlags.HIDEPUUNLINKABLEWITHTASK, false);
                ((IPOUsInputAssistantCategory)inputAssistantCategory).CallbackSignature = InputHelpCallback;
            }

            if (inputAssistantCategory == null)
            {
                return null;
            }

            IInputAssistantCategory[] categories = new IInputAssistantCategory[] { inputAssistantCategory };
            IInputAssistantService inputAssistantService = ComponentManager.Singleton.CreateInstance<IInputAssistantService>(GMProgrammerGuidDefine.GUIDINPUTASSISTANTSERVICE);
            // The assistant opens with the single category and this editor's project and object.
            // Its result, an id or null when nothing was chosen, goes back to the caller:
            // BtnEvent_Click and BtnStatus_Click put it into a text box, and the call buttons pass
            // it to CreatePOU.
            return inputAssistantService.Invoke(categories, null, null, null, null, null, this.ProjectHandle, this.ObjectGuid, this);
        }

        #endregion

        #region Input Assistant

        /// <summary>
        /// Define callback function for variable accept event handler of input assistant
        /// </summary>
        /// <param name="pcc">Reference instance</param>
        /// <param name="signature">Signature in input assistant category</param>
        /// <param name="variable">Variable in input assistant category</param> 
        /// <param name="signTopLevel">Top level declaration to which variable is assigned</param>
        /// <param name="signCurrent">Generally equal to param signature</param> 
        /// <returns>Returns true, if declaration item is visible in input assistant. Otherwise, returns false.</returns>
        private static bool OnEventVariableAccept(IPreCompileContext pcc, ISignature signature, IVariable variable, ISignature signTopLevel, ISignature signCurrent)
        {
            // A null variable is accepted. Otherwise only variables without the VARGLOBAL flag are
            // shown; those carrying it are hidden.
            return variable == null || !variable.HasFlag(VarFlag.VARGLOBAL);
        }

        /// <summary>
        /// Define callback function for signature accept event handler of input assistant
        /// </summary>
        /// <param name="pcc">Reference instance</param>
        /// <param name="signature">Signature in input assistant category</param>
        /// <param name="signParent">Parent of the signature</param>
        /// <param name="signCurrent">Generally equal to param signature</param>
        /// <returns>Returns true, if declaration item is visible in input assistant. Otherwise, returns false.</returns>
        private static bool InputHelpCallback(IPreCompileContext pcc, ISignature signature, ISignature signParent, ISignature signCurrent)
        {
            // Signatures are shown unless they carry ATTRIBUTE_HIDE_FROM_TASK_CONFIGURATION.
            return !signature.HasAttribute(CompileAttributes.ATTRIBUTE_HIDE_FROM_TASK_CONFIGURATION);
        }

        #endregion

        #region Other function

        /// <summary>
        /// Gets the GUID of the system it.
        /// </summary>
        /// <param name="nProjectHandle">The project handle of the object</param>
        /// <param name="objGuid">Guid of the object</param>
        /// <returns>Return the Guid of the system it is passed object belongs to</returns>
        private static Guid GetApplicationGuid(int nProjectHandle, Guid objGuid)
        {
            // Walks up the parent chain from the given object. It returns the first object on the
            // way, starting with the object itself, whose type is an IApplicationObject.
            IMetaObjectStub metaObjStub = SystemInstances.ObjectMgr.GetMetaObjectStub(nProjectHandle, objGuid);
            // The loop stops at an object with no parent without testing that object, so a chain
            // with no application below its root gives Guid.Empty. Example: for task,
            // configuration, application and device, the application is found on the third pass.
            while (metaObjStub.ParentObjectGuid != Guid.Empty)
            {
                if (typeof(IApplicationObject).IsAssignableFrom(metaObjStub.ObjectType))
                {
                    return metaObjStub.ObjectGuid;
                }
                metaObjStub = SystemInstances.ObjectMgr.GetMetaObjectStub(metaObjStub.ProjectHandle, metaObjStub.ParentObjectGuid);
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Load navigator drag data
        /// </summary>
        /// <param name="dataObject">Data object</param>
        /// <returns>Navigator drag data</returns>
        private static INavigatorDragData LoadNavigatorDragData(IDataObject dataObject)
        {
            // Returns null unless the data carries the "NavigatorDragData" format.
            INavigatorDragData dragData = null;
            if (dataObject.GetDataPresent("NavigatorDragData"))
            {
                // The format holds a byte array, which a binary archive reader deserializes. The
                // 'as' cast gives null when the loaded object is not an INavigatorDragData. The
                // stream is disposed when the block ends.
                using (MemoryStream stream = new MemoryStream((byte[])dataObject.GetData("NavigatorDragData")))
                {
                    IArchiveReader reader = ComponentManager.Singleton.CreateInstance<IArchiveReader>(GMProgrammerGuidDefine.GUIDBINARYARCHIVEREADER);
                    reader.Initialize(stream);
                    dragData = reader.Load() as INavigatorDragData;
                }
            }
            return dragData;
        }

        /// <summary>
        /// Moves the caret in the textbox to a specific position
        /// </summary>
        /// <param name="lPos">To move to position</param>
        private bool SelectToControl(long lPos)
        {
            try
            {
                // GMCommonUtil.UnSelectTextboxes is applied to the whole editor before one control
                // is selected.
                GMCommonUtil.UnSelectTextboxes(this);

                // The cases are the codes produced by GetSelection. Any other code falls to the
                // default and returns false.
                switch ((short)lPos)
                {
                   
                    case 1:
                        this.cmbType.Select();
                        return true;

                    case 3:
                        this.nudPriority .Select();
                        return true;

                    case 4:
                        // Code 4 is shared by both interval editors, so the task's kind and
                        // TaskType choose which one gets focus: the fixed list for TaskTask, the
                        // number box otherwise. A non-cyclic task selects nothing but still
                        // returns true.
                        ITaskObject tkObject = this.GetTaskToRead();

                        if (tkObject.KindOf == KindOfTask.Cyclic)
                        {
                            if (this.TaskType == GMProgrammerDefine.TaskDefault.TaskTask)
                            {
                                cmbCyclic.Select();
                            }
                            else
                            {
                                nudCyclic.Select();
                            }
                        }
                        return true;

                    case 7:
                        // Code 7 is shared by the event and status boxes; the task kind picks the
                        // one that is shown.
                        ITaskObject tObject = this.GetTaskToRead();
                        if (tObject.KindOf == KindOfTask.Event)
                        {
                            GMCommonUtil.SelectTextbox(txtEvent);
                        }
                        if (tObject.KindOf == KindOfTask.Status)
                        {
                            GMCommonUtil.SelectTextbox(txtStatus);
                        }
                        return true;

                    case 13:
                        this.nudWatchdogTime.Select();
                        return true;

                    case 14:
                        this.nudWatchdogSensitivity.Select();
                        return true;

                    default:
                        break;
                }
            }
            catch
            {
                // An exception, for example while reading the task, makes the move report false.
                return false;
            }

            return false;
        }

        /// <summary>
        /// TaskObject value change
        /// </summary>
        /// <param name="control">control event trigger</param>
        private void TaskObjectValueChanged(Control control)
        {
            // Every block below compares its control against this task object. When the control
            // differs from the stored value, a modifiable copy is fetched. If none can be had, the
            // control is reset to the stored value; otherwise the new value is written. Save
            // commits the edits at the end.
            ITaskObject tkObject = this.GetTaskToRead();
            string message = string.Empty;
            // message and target hold one validation result. The last block that sets target
            // decides which control shows the error icon.
            Control target = null;

            if (control == this.nudPriority)
            {
                string priority = this.nudPriority.Text;

                target = this.nudPriority;

                // An empty priority still goes on to the comparison below; the message only drives
                // the error icon on nudPriority.
                if (string.IsNullOrEmpty(priority))
                {
                    message = string.Format(GMCommon.Properties.Resources.MSG_NOT_ENTERED, GMCommonUtil.RemoveAccessKey(this.lblPriority.Text));
                }

                // Priority is stored as text, so the control's text is compared as a string.
                if (!tkObject.Priority.Equals(this.nudPriority.Text))
                {
                    ITaskObject tObject = GetTaskToModify();
                    if (tObject == null)
                    {
                        // Resetting Text here does not re-enter this method, because the box
                        // reports changes only through LostFocus.
                        this.nudPriority.Text = tkObject.Priority;
                    }
                    else
                    {
                        tObject.Priority = this.nudPriority.Text.Trim();
                    }
                }
            }

            if (control == this.cmbType)
            {
                KindOfTask kindOfTask = KindOfTask.None;
                // The selected index is mapped to KindOfTask in the order of CmbTypeIndex. Index
                // -1, when nothing is selected, stays None.
                switch (this.cmbType.SelectedIndex)
                {
                    case (int)CmbTypeIndex.Cyclic:
                        kindOfTask = KindOfTask.Cyclic;
                        break;
                    case (int)CmbTypeIndex.Event:
                        kindOfTask = KindOfTask.Event;
                        break;
                    case (int)CmbTypeIndex.Status:
                        kindOfTask = KindOfTask.Status;
                        break;
                    case (int)CmbTypeIndex.Freewheeling:
                        kindOfTask = KindOfTask.Freewheeling;
                        break;
                    default:
                        break;
                }

                if (kindOfTask == KindOfTask.None)
                {
                    // With no valid selection, the method ends before any validation, save or
                    // refill.
                    return;
                }

                // The panels follow the selection at once, before anything is written.
                // SetTypeVisible, called from Refill, later sets the controls inside the cyclic
                // panel.
                pnlCyclic.Visible = kindOfTask == KindOfTask.Cyclic;
                pnlEvent.Visible = kindOfTask == KindOfTask.Event;
                pnlStatus.Visible = kindOfTask == KindOfTask.Status;

                if (!tkObject.KindOf.Equals(kindOfTask))
                {
                    ITaskObject tObject = GetTaskToModify();
                    if (tObject == null)
                    {
                        // Without a modifiable copy, the combo is set back to the stored kind.
                        // Setting SelectedIndex raises SelectedIndexChanged and re-enters this
                        // method, which then finds the kinds equal and writes nothing. A stored
                        // kind outside these four leaves the selection as it is.
                        switch (tkObject.KindOf)
                        {
                            case KindOfTask.Cyclic:
                                this.cmbType.SelectedIndex = 0;
                                break;
                            case KindOfTask.Event:
                                this.cmbType.SelectedIndex = 1;
                                break;
                            case KindOfTask.Status:
                                this.cmbType.SelectedIndex = 2;
                                break;
                            case KindOfTask.Freewheeling:
                                this.cmbType.SelectedIndex = 3;
                                break;
                        }
                    }
                    else
                    {
                        tObject.KindOf = kindOfTask;

                        // For system tasks only KindOf changes. For the others, the fields that do
                        // not belong to the new kind are cleared.
                        if (this.TaskType != GMProgrammerDefine.TaskDefault.TaskSystem)
                        {
                            switch (kindOfTask)
                            {
                                case KindOfTask.Cyclic:
                                    // A user task switched to cyclic gets a default interval of
                                    // 4000 µs, turned into IEC time text by
                                    // GMCommonUtil.TimeUnitToIECTime. A cyclic task of another
                                    // type keeps the interval it had.
                                    if (this.TaskType == GMProgrammerDefine.TaskDefault.TaskUser)
                                    {
                                        tObject.Interval = GMCommonUtil.TimeUnitToIECTime("4000", "µs");
                                        tObject.IntervalUnit = "µs";
                                    }
                                    // Event and ExternalEvent are cleared for every non-system
                                    // task that becomes cyclic.
                                    tObject.Event = string.Empty;
                                    tObject.ExternalEvent = string.Empty;
                                    break;

                                case KindOfTask.Event:
                                case KindOfTask.Status:
                                    // Event and status tasks lose their interval but keep Event,
                                    // where both kinds store their variable.
                                    tObject.Interval = string.Empty;
                                    tObject.IntervalUnit = string.Empty;
                                    break;

                                case KindOfTask.Freewheeling:
                                    // A freewheeling task keeps neither an interval nor an event.
                                    tObject.Interval = string.Empty;
                                    tObject.IntervalUnit = string.Empty;
                                    tObject.Event = string.Empty;
                                    tObject.ExternalEvent = string.Empty;
                                    break;
                            }
                        }
                    }
                }
            }

            if (control == this.cmbCyclic)
            {
                string strVal, strUnit;
                // The value comes from the IEC time text and the unit from IntervalUnit. The two
                // are joined to match a list item: value "2" with unit "ms" becomes "2ms".
                GMCommonUtil.IECTimeToTimeUnit(tkObject.Interval, out strVal, out strUnit);
                strUnit = tkObject.IntervalUnit;

                if (!(strVal + strUnit).Equals(this.cmbCyclic.Text))
                {
                    ITaskObject tObject = GetTaskToModify();
                    if (tObject == null)
                    {
                        // Without a modifiable copy, the stored interval is selected again, or
                        // "1ms" when it is not in the list. Tag is updated to match, because
                        // CmbCyclic_SelectedIndexChanged uses Tag as the index to fall back to.
                        if (cmbCyclic.Items.IndexOf(strVal + strUnit) != -1)
                        {
                            this.cmbCyclic.SelectedIndex = cmbCyclic.Items.IndexOf(strVal + strUnit);
                        }
                        else
                        {
                            this.cmbCyclic.SelectedIndex = cmbCyclic.Items.IndexOf("1ms");
                        }

                        this.cmbCyclic.Tag = cmbCyclic.SelectedIndex;
                    }
                    else
                    {
                        // Each list item ends in a two-character unit, so the last two characters
                        // are the unit and the rest is the value. "500µs" splits into "500" and
                        // "µs", and "4ms" into "4" and "ms".
                        tObject.Interval = GMCommonUtil.TimeUnitToIECTime(cmbCyclic.Text.Substring(0, cmbCyclic.Text.Length - 2), cmbCyclic.Text.Substring(cmbCyclic.Text.Length - 2, 2));
                        tObject.IntervalUnit = cmbCyclic.Text.Substring(cmbCyclic.Text.Length - 2, 2);
                    }
                }
            }

            if (control == this.nudCyclic)
            {
                // A failed CheckTime (empty, out of range, or below the device limit) leaves the
                // task untouched and ends before Save. The error icon set by CheckTime stays.
                if (!CheckTime(nudCyclic))
                {
                    return;
                }

                string strVal, strUnit;
                GMCommonUtil.IECTimeToTimeUnit(tkObject.Interval, out strVal, out strUnit);

                // Only the number is compared; a unit change is handled by the cmbCyclicUnit
                // block.
                if (!strVal.Equals(this.nudCyclic.Text))
                {
                    ITaskObject tObject = GetTaskToModify();
                    if (tObject == null)
                    {
                        this.nudCyclic.Text = strVal;
                    }
                    else
                    {
                        // The number and the unit in cmbCyclicUnit are combined into IEC time
                        // text, and the unit is also stored on its own in IntervalUnit.
                        tObject.Interval = GMCommonUtil.TimeUnitToIECTime(this.nudCyclic.Text, this.cmbCyclicUnit.Text);
                        tObject.IntervalUnit = this.cmbCyclicUnit.Text;
                    }
                }
            }

            if (control == this.cmbCyclicUnit)
            {
                if (!tkObject.IntervalUnit.Equals(this.cmbCyclicUnit.Text))
                {
                    // The upper bound follows the unit: int.MaxValue for µs, and 2147483 for ms.
                    // 2147483 is int.MaxValue divided by 1000 with the remainder dropped, so a ms
                    // value times 1000 stays within int range. Setting Maximum below the current
                    // Value makes NumericUpDown lower Value as well.
                    if (cmbCyclicUnit.Text == "µs")
                    {
                        nudCyclic.Maximum = int.MaxValue;
                                                    
                    }
                    else if (cmbCyclicUnit.Text == "ms")
                    {
                        nudCyclic.Maximum = 2147483;
                    }
                
                }

                // With the unit combo as source, CheckTime may show a message and raise nudCyclic
                // to the device limit instead of failing.
                if (!CheckTime(cmbCyclicUnit))
                {
                    return;
                }

                if (!tkObject.IntervalUnit.Equals(this.cmbCyclicUnit.Text))
                {
                    ITaskObject tObject = GetTaskToModify();
                    if (tObject == null)
                    {
						// Without a modifiable copy, both the number and the unit are restored
						// from the stored IEC time.
						string strVal, strUnit;
						GMCommonUtil.IECTimeToTimeUnit(tkObject.Interval, out strVal, out strUnit);

                        this.nudCyclic.Text = strVal;
                        this.cmbCyclicUnit.Text = strUnit;
                    }
                    else
                    {
                        tObject.Interval = GMCommonUtil.TimeUnitToIECTime(this.nudCyclic.Text, this.cmbCyclicUnit.Text);
                        tObject.IntervalUnit = this.cmbCyclicUnit.Text;
                    }
                }
            }

            // The error icon for the event field goes on btnEvent, next to the text box.
            if (control == this.txtEvent || this.pnlEvent.Visible)
            {
                string eventTask = this.txtEvent.Text;

                target = this.btnEvent;

                if (string.IsNullOrEmpty(eventTask))
                {
                    message = string.Format(GMCommon.Properties.Resources.MSG_NOT_ENTERED, GMCommonUtil.RemoveAccessKey(this.lblEvent.Text));
                }

                // The event text is compared as entered. Resetting Text on the revert path raises
                // TextChanged and re-enters this method, which then finds the values equal.
                if (!tkObject.Event.Equals(this.txtEvent.Text))
                {
                    ITaskObject tObject = this.GetTaskToModify();
                    if (tObject == null)
                    {
                        this.txtEvent.Text = tkObject.Event;
                    }
                    else
                    {
                        tObject.Event = this.txtEvent.Text.Trim();
                    }
                }
            }

            // Mirrors the event block but reads txtStatus. Both kinds keep their variable in the
            // task's Event property.
            if (control == this.txtStatus || this.pnlStatus.Visible)
            {
                string eventTask = this.txtStatus.Text;

                target = this.btnStatus;

                if (string.IsNullOrEmpty(eventTask))
                {
                    message = string.Format(GMCommon.Properties.Resources.MSG_NOT_ENTERED, GMCommonUtil.RemoveAccessKey(this.lblStatus.Text));
                }

                if (!tkObject.Event.Equals(this.txtStatus.Text))
                {
                    ITaskObject tObject = this.GetTaskToModify();
                    if (tObject == null)
                    {
                        this.txtStatus.Text = tkObject.Event;
                    }
                    else
                    {
                        tObject.Event = this.txtStatus.Text.Trim();
                    }
                }
            }

            // Only a block that set target touches the error provider. An empty message clears
            // that target's icon.
            if (target != null)
            {             
              
                if (string.IsNullOrEmpty(message))
                {
                    ClearError(target);
                }
                else
                {
                    this.SetError(target, message);
                }
            }

            // Commits whatever the blocks wrote. When nothing was fetched for modification, Save
            // does nothing and metaObject stays set.
            this.Save(true);

            if (this.metaObject == null)
            {
                // Refill runs only after a real commit. A committed change from the fixed interval
                // list is then also copied to the ECATMASTER object by SetECATMasterCycleTime.
                this.Refill();

                if (control == this.cmbCyclic)
                {
                    this.SetECATMasterCycleTime();
                }
            }
        }

        /// <summary>
        /// Set EtherCAT Mater cycle time
        /// </summary>
        private void SetECATMasterCycleTime()
        {
            bool dirty = false;
            ITaskObject tkObject = GetTaskToRead();
            string timeStr, timeUnit;
            // Value from the IEC time text, unit from IntervalUnit, as in the cmbCyclic block.
            GMCommonUtil.IECTimeToTimeUnit(tkObject.Interval, out timeStr, out timeUnit);
            timeUnit = tkObject.IntervalUnit;

            IMetaObject ecatMaster = null;
            try
            {
                // GetObjectToModify on the master's meta object replaces the reference with a
                // modifiable copy, which the finally block hands back.
                ecatMaster = GMObjectsHelper.GetMetaObject(SpecifiedObject.ECATMASTER);
               
                ecatMaster = SystemInstances.ObjectMgr.GetObjectToModify(ecatMaster);

                if (ecatMaster != null)
                {
                    // The parameter is fetched by GMCommonUtil.GetParameter with fixed arguments;
                    // CheckTime reads the same parameter as the lower bound for the interval.
                    IParameter parameter = GMCommonUtil.GetParameter(ecatMaster, 64, 0x30005000L);
                    if (parameter != null
                        && timeStr != null
                        && timeUnit != null
                        )
                    {
                        
						// The written text is in µs. A ms interval is multiplied by 1000 first, so
						// "2" ms becomes "2000", while "500" µs is written as it is.
						if (timeUnit.Equals("ms"))
                        {
                            timeStr = ((int.Parse(timeStr)) * 1000).ToString();
                        }

                        // The parameter is written, and dirty set, only when its text differs, so
                        // an unchanged interval leads to no commit.
                        if (!parameter.Value.Equals(timeStr))
                        {
                            parameter.Value = timeStr;
                            dirty = true;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs even after an exception. A master in modify state is handed back with dirty
                // as the commit flag, so an unchanged master is returned without a commit.
                if (ecatMaster != null && ecatMaster.IsToModify)
                {
                    SystemInstances.ObjectMgr.SetObject(ecatMaster, dirty, null);
                    
                    if (dirty)
                    {
                        // After a commit, UpdateSlaveData makes the master's editor page process
                        // the new value.
                        this.UpdateSlaveData();
                    }
                }
            }
        }

        /// <summary>
        /// After the master's cycle time changed, calls the master editor page's
        /// numericUpDown1_ValueChanged and Save members through reflection. It uses the master's
        /// open editor view when exactly one exists, and otherwise creates one through the default
        /// modeless factory. Any exception is discarded.
        /// </summary>
        private void UpdateSlaveData()
        {
            try
            {
                IMetaObject ecatMasterObj = GMObjectsHelper.GetMetaObject(SpecifiedObject.ECATMASTER);
                IMetaObjectStub ecatMaster = SystemInstances.ObjectMgr.GetMetaObjectStub(ecatMasterObj.ProjectHandle, ecatMasterObj.ObjectGuid);
                if (ecatMaster == null)
                {
                    return;
                }
               
                IEditorView editorView = null;

                bool createEditorView = false;

                // With zero or several open views, a new view is created from the default factory
                // for the master's type and loaded with SetObject and Reload.
                IEditorView[] editorViews = SystemInstances.Engine.Frame.GetEditorViews(ecatMaster);
                if (editorViews != null && editorViews.Length == 1)
                {
                    editorView = editorViews[0];
                }
                else // Otherwise, we create a new one in the background ...
                {
                    Guid defaultEditorViewFactory = SystemInstances.Engine.Frame.ViewFactoryManager.GetDefaultEditorViewFactory(ecatMaster.ObjectType, ecatMaster.EmbeddedObjectTypes);
                    IEditorViewFactory iEditorViewFactory = SystemInstances.Engine.Frame.ViewFactoryManager.GetEditorViewFactory(defaultEditorViewFactory);
                    
                    if (iEditorViewFactory is IModelessEditorViewFactory)
                    {
                        editorView = ((IModelessEditorViewFactory)iEditorViewFactory).Create();
                        editorView.Editor.SetObject(ecatMaster.ProjectHandle, ecatMaster.ObjectGuid);
                        editorView.Editor.Reload();
                        createEditorView = true;
                    }
                }

                if (editorView != null && editorView.Control != null)
                {
                    // The page is found by following the first child control four levels deep and
                    // checking for the name "EthercatMasterEditorPage". Any other layout gives
                    // null or another control, and the calls are skipped, or the exception raised
                    // on the way is discarded.
                    UserControl m = editorView.Control.Controls[0].Controls[0].Controls[0].Controls[0] as UserControl;
                    if (m != null && m.Name.Equals("EthercatMasterEditorPage"))
                    {
                        Type type = m.GetType();
                        // The private handler gets null for both arguments, then the public
                        // Save(true) is called. A missing member is skipped, because GetMethod
                        // returns null.
                        MethodInfo methodInfo = type.GetMethod("numericUpDown1_ValueChanged", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (methodInfo != null)
                        {
                            methodInfo.Invoke(m, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { null, null }, null);
                        }

                        methodInfo = type.GetMethod("Save");
                        if (methodInfo != null)
                        {
                            methodInfo.Invoke(m, new object[] { true });
                        }
                    }
                   

                    // A view created here is disposed after use; a view that was already open is
                    // left as it is.
                    if (createEditorView)
                    {
                        editorView.Control.Dispose();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Check value of NumericUpDown control
        /// </summary>
        /// <param name="control">control value change</param>
        private bool CheckTime(Control control)
        {
            // Validates an interval or watchdog edit, sets or clears the error icon, and returns
            // false only when a message was produced. Interval checks run for nudCyclic or
            // cmbCyclicUnit; watchdog checks run only for the watchdog controls, and only while
            // the watchdog is enabled.
            string message = string.Empty;
            Control target = null;
            if (control == this.nudCyclic || control == this.cmbCyclicUnit)
            {
                string timeText = this.nudCyclic.Text;

                target = this.nudCyclic;

                if (string.IsNullOrEmpty(timeText))
                {
                    message = string.Format(GMCommon.Properties.Resources.MSG_NOT_ENTERED, GMCommonUtil.RemoveAccessKey(this.lblInterval.Text));
                }
                else
                {
                    // The range check uses the box's current Minimum and Maximum, which the unit
                    // handling keeps at int.MaxValue for µs and 2147483 for ms.
                    uint maxTime = (uint)this.nudCyclic.Maximum;
                    uint minTime = (uint)this.nudCyclic.Minimum;
                    int valTime = (int)this.nudCyclic.Value;
                    if (valTime < minTime || valTime > maxTime)
                    {
                        message = string.Format(GMCommon.Properties.Resources.MSG_INVALID_VALUE, GMCommonUtil.RemoveAccessKey(this.lblInterval.Text));
                    }

					// From here the device-specific lower bound is computed. It needs a unit, so
					// an empty unit text skips it.
					if (((control == this.nudCyclic || control == this.cmbCyclicUnit)) && cmbCyclicUnit.Text != string.Empty)
					{
						// Reset on each check, so a device type without a limit leaves 0 as the
						// bound.
						this.standardInterval = 0;
						string caption = string.Empty;
						if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.NPGP21)
						{
							IParameter param = GMObjectsHelper.GetRTEXMasterCommunicationCycle();
							// For this device type, the bound comes from a table indexed by the
							// RTEX master communication cycle parameter. Its text is a base-2
							// literal with a "2#" prefix: "2#10" loses the prefix and parses as
							// index 2.
							this.standardInterval = GMProgrammerDefine.RTEXMASTERINTERVAL[Convert.ToInt32(param.Value.Replace("2#", string.Empty), 2)];
							caption = GMCommon.Properties.Resources.GMTaskEditorInterval_Error;
						}
						else if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.NP1PL
								|| GMObjectsHelper.DeviceType == SpecifiedDeviceType.FP7NPxx
								|| GMObjectsHelper.DeviceType == SpecifiedDeviceType.FPNET
								|| GMObjectsHelper.DeviceType == SpecifiedDeviceType.NJ)
						{
							// For these device types, the bound is the integer value of the
							// ECATMASTER parameter in the primary project, the same parameter that
							// SetECATMasterCycleTime writes.
							int projectHandle = (SystemInstances.Engine.Projects.PrimaryProject != null ? SystemInstances.Engine.Projects.PrimaryProject.Handle : -1);
							IMetaObject metaObj = GMObjectsHelper.GetMetaObject(projectHandle, SpecifiedObject.ECATMASTER);
							IParameter parameter = GMCommonUtil.GetParameter(metaObj, 64, 0x30005000L);
							this.standardInterval = Int32.Parse(parameter.Value);
							caption = GMCommon.Properties.Resources.GMECATTaskEditorInterval_Error;
						}

						if (cmbCyclicUnit.Text.Equals("ms") && this.standardInterval != 0)
						{
							// standardInterval is held in µs and converted with integer division
							// when the unit is ms, with a floor of 1. For example 2000 µs gives 2
							// ms, and 500 µs gives 0, which is raised to 1 ms. A device type
							// without a limit keeps 0.
							this.standardInterval = this.standardInterval / 1000 == 0 ? 1 : this.standardInterval / 1000;
						}

						// Below the bound, an edit of the number only reports the error and fails
						// the check. A unit change instead shows a message box and raises
						// nudCyclic to the bound. That raises TextChanged and re-enters
						// TaskObjectValueChanged for nudCyclic, and the bound itself does not fail
						// the check.
						if (valTime < this.standardInterval)
						{
							if (control == this.nudCyclic)
							{
								message = string.Format(caption, this.standardInterval.ToString(), cmbCyclicUnit.Text);
							}
							else
							{
								SystemInstances.MessageService.Error(string.Format(caption, this.standardInterval.ToString(), cmbCyclicUnit.Text), "GMTaskEditorInterval");
								nudCyclic.Text = this.standardInterval.ToString();
							}
						}
					}
                }
            }

            // The watchdog check runs only while the box is checked. Its error icon always goes on
            // cmbWatchdogUnit, whichever control triggered it.
            if (this.chkWatchdog.Checked && (control == this.nudWatchdogTime || control == this.cmbWatchdogUnit))
            {
                string watchTime = this.nudWatchdogTime.Text;

                target = this.cmbWatchdogUnit;

                if (string.IsNullOrEmpty(watchTime))
                {
                    message = string.Format(GMCommon.Properties.Resources.MSG_NOT_ENTERED, GMCommonUtil.RemoveAccessKey(this.lblTime.Text));
                }
                else
                {
                    ITaskConfigObject2 configObject = (ITaskConfigObject2)GetTaskConfigObjectToRead();
                    if (configObject != null)
                    {
                        ITargetTaskInfo7 targetTaskInfo = (ITargetTaskInfo7)configObject.GetITargetTaskInfo();
                        if (targetTaskInfo != null)
                        {
                            // The target's watchdog maximum, a minimum of 0 and the cycle time
                            // modulo are passed, with the text and the unit, to the task checker's
                            // CheckInterval, which decides whether the time is valid.
                            uint maxTime = targetTaskInfo.WatchDogTimeMax;
                            uint minTime = 0;
                            uint cycleTimeModulo = targetTaskInfo.CycleTimeModulo;
                            string getWatchDogTimeBase = cmbWatchdogUnit.Text;

                            // When the checker is not an ITaskChecker2, or the configuration or
                            // target info is missing, no message is produced and the time passes.
                            ITaskChecker2 _taskChecker = configObject.Checker as ITaskChecker2;
                            if (_taskChecker != null)
                            {
                                if (!_taskChecker.CheckInterval(watchTime, getWatchDogTimeBase, minTime, maxTime, cycleTimeModulo))
                                {
                                    message = string.Format(GMCommon.Properties.Resources.MSG_INVALID_VALUE, GMCommonUtil.RemoveAccessKey(this.lblTime.Text));
                                }
                            }
                        }
                    }
                }
            }
      
            // No target means this method does not check the control, or the watchdog is off;
            // either counts as valid.
            if (target == null)
            {
                return true;
            }
            else if (string.IsNullOrEmpty(message))
            {
                ClearError(target);
                return true;
            }
            else
            {
                this.SetError(target, message);
                return false;
            }
          
        }

        /// <summary>
        /// Watchdog value change
        /// </summary>
        /// <param name="control">control event trigger</param>
        private void WatchdogValueChanged(Control control)
        {
            // Works like TaskObjectValueChanged: the same compare, revert-or-write and commit
            // pattern, with each block tied to one watchdog control.
            ITaskObject tkObject = this.GetTaskToRead();

            if (control == this.chkWatchdog)
            {
                // Unchecking first blanks the fields and their error icons. The field handlers
                // return early while the box is unchecked, so this blanking writes nothing on its
                // own.
                if (!this.chkWatchdog.Checked)
                {
                    this.nudWatchdogTime.Text = string.Empty;
                    this.cmbWatchdogUnit.SelectedItem = string.Empty;
                    ClearError(cmbWatchdogUnit);
                    this.nudWatchdogSensitivity.Text = string.Empty;
                    ClearError(nudWatchdogSensitivity);
                }

                this.nudWatchdogTime.Enabled = this.chkWatchdog.Checked;
                this.cmbWatchdogUnit.Enabled = this.chkWatchdog.Checked;
                this.nudWatchdogSensitivity.Enabled = this.chkWatchdog.Checked;
              
                // The expression reads as (!Enabled) == Checked, which is true exactly when the
                // stored state differs from the box.
                if (!tkObject.Watchdog.Enabled == this.chkWatchdog.Checked)
                {
                    ITaskObject tObject = GetTaskToModify();
                    if (tObject == null)
                    {
                        // Without a modifiable copy, the box is set back. This raises
                        // CheckedChanged and re-enters this method with matching values.
                        this.chkWatchdog.Checked = tkObject.Watchdog.Enabled;
                    }
                    else
                    {
                        // Switching the watchdog either way resets the time to empty, the unit to
                        // "ms" and the sensitivity to empty.
                        tObject.Watchdog.Enabled = this.chkWatchdog.Checked;
                        tObject.Watchdog.Time = string.Empty;
                        tObject.Watchdog.TimeUnit = "ms";
                        tObject.Watchdog.Sensitivity = string.Empty;
                    }
                }
            }

            if (control == this.nudWatchdogTime)
            {
                // The result of CheckTime only sets the error icon on cmbWatchdogUnit here. The
                // comparison and write below run whatever it returns.
                this.CheckTime(this.nudWatchdogTime);

                string strVal, strUnit;
                // Only the number from the stored IEC time is compared; the unit is handled in the
                // cmbWatchdogUnit block.
                GMCommonUtil.IECTimeToTimeUnit(tkObject.Watchdog.Time, out strVal, out strUnit);

                if (!strVal.Equals(this.nudWatchdogTime.Text))
                {
                    ITaskObject tObject = GetTaskToModify();
                    if (tObject == null)
                    {
                        this.nudWatchdogTime.Text = strVal;
                    }
                    else
                    {
                        tObject.Watchdog.Time = GMCommonUtil.TimeUnitToIECTime(this.nudWatchdogTime.Text, this.cmbWatchdogUnit.Text);
                        tObject.Watchdog.TimeUnit = this.cmbWatchdogUnit.Text;
                    }
                }
            }

            if (control == this.cmbWatchdogUnit)
            {
                // A unit change is refused when the time fails the check with the new unit.
                if (!this.CheckTime(nudWatchdogTime))
                {
                    return;
                }

                if (!tkObject.Watchdog.TimeUnit.Equals(this.cmbWatchdogUnit.Text))
                {
                    ITaskObject tObject = GetTaskToModify();
                    if (tObject == null)
                    {
                        string strVal, strUnit;
                        GMCommonUtil.IECTimeToTimeUnit(tkObject.Watchdog.Time, out strVal, out strUnit);
                        this.nudWatchdogTime.Text = strVal;
                        this.cmbWatchdogUnit.Text = strUnit;
                    }
                    else
                    {
                        tObject.Watchdog.Time = GMCommonUtil.TimeUnitToIECTime(this.nudWatchdogTime.Text, this.cmbWatchdogUnit.Text);
                        tObject.Watchdog.TimeUnit = this.cmbWatchdogUnit.Text;
                    }
                }
            }

            if (control == this.nudWatchdogSensitivity)
            {
                string watchSens = this.nudWatchdogSensitivity.Text;
                // An empty sensitivity while the watchdog is enabled shows an error and stops
                // before saving, so the stored value stays as it was.
                if (this.chkWatchdog.Checked && string.IsNullOrEmpty(watchSens))
                {
                   this.SetError(this.nudWatchdogSensitivity, string.Format(GMCommon.Properties.Resources.MSG_NOT_ENTERED, GMCommonUtil.RemoveAccessKey(this.lblSensitivity.Text)));
                   return;
                }
                this.ClearError(this.nudWatchdogSensitivity);

                // Sensitivity is compared and stored as text, without conversion.
                if (!tkObject.Watchdog.Sensitivity.Equals(watchSens))
                {
                    ITaskObject tObject = GetTaskToModify();
                    if (tObject == null)
                    {
                        this.nudWatchdogSensitivity.Text = tkObject.Watchdog.Sensitivity;
                    }
                    else
                    {
                        tObject.Watchdog.Sensitivity = this.nudWatchdogSensitivity.Text;
                    }
                }
            }

            this.Save(true);

            if (this.metaObject == null)
            {
                // As in TaskObjectValueChanged, a refill follows only a committed save.
                this.Refill();
            }
        }

        /// <summary>
        /// refresh parameter from device 
        /// </summary>
        private void Refill()
        {
            // Rebuilds every control from the stored task. TaskType, which most other methods
            // branch on, is set here from the name of the task's parent node in the device
            // navigator's structured view. Refill must therefore run before anything that reads
            // TaskType.
            if (this.GetTaskToRead() != null)
            {
                ITaskObject data = this.GetTaskToRead();
                IStructuredView structuredView = SystemInstances.ObjectMgr.GetStructuredView(this.ProjectHandle, GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY);

                // The node is looked up through this.metaObject, which GetTaskToRead has just
                // filled.
                ISVNode node = structuredView.GetNode(this.metaObject.ObjectGuid);

                // The parent node's name selects the task type. Any other name keeps the TaskType
                // from the previous Refill, or the enum's default value on the first one.
                switch (node.Parent.Name)
                {
                    case "1_Motion":

                        // On an NPGP21 device, a motion task has no editable cycle: the kind and
                        // list combos are hidden, and SetTypeVisible shows lblExternal for a
                        // cyclic task. On other devices it becomes TaskTask and picks its cycle
                        // from cmbCyclic.
                        if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.NPGP21)
                        {
                            this.TaskType = GMProgrammerDefine.TaskDefault.TaskMotion;
                            this.cmbType.Enabled = false;
                            this.cmbType.Visible = false;
                            this.cmbCyclic.Visible = false;
                        }
                        else
                        {
                            this.TaskType = GMProgrammerDefine.TaskDefault.TaskTask;
                            this.cmbType.Enabled = false;
                            this.cmbType.Visible = true;
                            this.cmbCyclic.Visible = true;
                        }
                        
                        this.txtTaskType.Text = GMCommon.Properties.Resources.TASK_KIND_MOTION;
                        // A range of 3 to 3 fixes the priority, and SetPriorityRange disables its
                        // box.
                        this.SetPriorityRange(3, 3);
                        break;

                    case "2_User":
                        this.TaskType = GMProgrammerDefine.TaskDefault.TaskUser;
                        this.txtTaskType.Text = GMCommon.Properties.Resources.TASK_KIND_USER;
                        this.cmbType.Enabled = true;
                        this.cmbType.Visible = true;
                        // User tasks take priorities from 7 to 15. The interval bound is set for
                        // the unit currently shown, as the cmbCyclicUnit block of
                        // TaskObjectValueChanged does.
                        this.SetPriorityRange(7, 15);
                        if (this.cmbCyclicUnit.Text == "µs")
                        {
                            this.nudCyclic.Maximum = int.MaxValue;
                        }
                        else if (this.cmbCyclicUnit.Text == "ms")
                        {
                            this.nudCyclic.Maximum = 2147483;
                        }
                        break;

                    case "3_System":
                        this.TaskType = GMProgrammerDefine.TaskDefault.TaskSystem;
                        this.txtTaskType.Text = GMCommon.Properties.Resources.TASK_KIND_SYSTEM;
                        // System tasks are always shown as cyclic. Setting the index raises
                        // SelectedIndexChanged when the index changes, so the kind handler runs
                        // before SetTaskDataType fills in the rest.
                        this.cmbType.SelectedIndex = (int)CmbTypeIndex.Cyclic;
                        this.cmbType.Enabled = false;
                        this.cmbType.Visible = true;
                        // The priority of a system task cannot be edited, even though its range is
                        // 7 to 30.
                        this.nudPriority.Enabled = false;
                        this.SetPriorityRange(7, 30);
                        if (this.cmbCyclicUnit.Text == "µs")
                        {
                            this.nudCyclic.Maximum = int.MaxValue;
                        }
                        else if (this.cmbCyclicUnit.Text == "ms")
                        {
                            this.nudCyclic.Maximum = 2147483;
                        }

                        break;
                    default:
                        break;
                }

                // Priority is filled first, then kind and interval, then the watchdog, and last
                // the POU table, whose toolbar state depends on the TaskType set above.
                this.nudPriority.Text = data.Priority;
                this.SetTaskDataType(data);
                this.SetTaskDataWatchdog(data.Watchdog);
                this.SetTaskDataPOUs(data.POUs);
            }
        }

        /// <summary>
        /// Sets the allowed priority range. For all but system tasks, it also writes the range into
        /// the label through the TASK_PRIORITY_LABEL_FORMAT resource.
        /// </summary>
        private void SetPriorityRange(int minimum, int maximum)
        {
            if (TaskType != GMProgrammerDefine.TaskDefault.TaskSystem)
            {
                lblPriority.Text = string.Format(GMCommon.Properties.Resources.TASK_PRIORITY_LABEL_FORMAT, minimum, maximum);
            }

            // NumericUpDown lowers Minimum when Maximum is set below it, so setting Maximum first
            // still reaches the new range: a change from 7..30 to 3..3 ends at 3..3, and one from
            // 3..3 to 7..15 ends at 7..15.
            nudPriority.Maximum = maximum;
            nudPriority.Minimum = minimum;
            // Equal bounds disable the box; unequal bounds do not enable it again.
            if (maximum == minimum)
            {
                nudPriority.Enabled = false;
            }
        }

        /// <summary>
        /// Set Type item ComboBox
        /// </summary>
        private void SetTypeItem()
        {
            // The items follow CmbTypeIndex, which SetTaskDataType selects by.
            cmbType.Items.Clear();
            cmbType.Items.Add(CreateItem(KindOfTask.Cyclic, GMCommon.Properties.Resources.TASK_TYPE_CYCLIC));
            cmbType.Items.Add(CreateItem(KindOfTask.Event, GMCommon.Properties.Resources.TASK_TYPE_EVENT));
            cmbType.Items.Add(CreateItem(KindOfTask.Status, GMCommon.Properties.Resources.TASK_TYPE_STATUS));
            cmbType.Items.Add(CreateItem(KindOfTask.Freewheeling, GMCommon.Properties.Resources.TASK_TYPE_FREEWHEEL));
        }

        /// <summary>
        /// Create ComboBox Item
        /// </summary>
        /// <param name="kindOfTask">Kind of task</param>
        /// <param name="taskName">task name</param>
        private IconComboBoxItem CreateItem(KindOfTask kindOfTask, string taskName)
        {
            // Chooses an icon resource by task kind. Kinds other than the four offered in cmbType
            // get the empty-task icon.
            string kindOfIcon;
            switch (kindOfTask)
            {
                case KindOfTask.Cyclic:
                    kindOfIcon = "_3S.CoDeSys.TaskEditor.Resources.TaskPeriodic.ico";
                    break;
                case KindOfTask.Event:
                    kindOfIcon = "_3S.CoDeSys.TaskEditor.Resources.TaskEventInternal.ico";
                    break;
                case KindOfTask.Status:
                    kindOfIcon = "_3S.CoDeSys.TaskEditor.Resources.TaskEventStatus.ico";
                    break;
                case KindOfTask.Freewheeling:
                    kindOfIcon = "_3S.CoDeSys.TaskEditor.Resources.TaskFree.ico";
                    break;
                default:
                    kindOfIcon = "_3S.CoDeSys.TaskEditor.Resources.TaskEmpty.ico";
                    break;
            }

            // The icon is fetched with typeTaskEditor as the type argument. The item gets the
            // given text, the icon, and null as its third argument.
            Icon icon = SystemInstances.Engine.ResourceManager.GetIcon(typeTaskEditor, kindOfIcon);
            return new IconComboBoxItem(taskName, icon, null);
        }

        /// <summary>
        /// Set Cyclic Unit item ComboBox
        /// </summary>
        private void SetCyclicUnitItem()
        {
            // "µs" and "ms" are the exact texts that TaskObjectValueChanged, CheckTime and Refill
            // compare cmbCyclicUnit.Text against.
            cmbCyclicUnit.Items.Clear();
            cmbCyclicUnit.Items.Add("µs");
            cmbCyclicUnit.Items.Add("ms");
        }

        /// <summary>
        /// Set Cyclic item ComboBox
        /// </summary>
        private void SetCyclicItem()
        {
            // The fixed cycle list for TaskTask motion tasks. Every item ends in a two-character
            // unit, which the text splitting in TaskObjectValueChanged and the parsing in
            // CmbCyclic_SelectedIndexChanged depend on. "1ms" is the fallback selection.
            cmbCyclic.Items.Clear();
            cmbCyclic.Items.Add("500µs");
            cmbCyclic.Items.Add("1ms");
            cmbCyclic.Items.Add("2ms");
            cmbCyclic.Items.Add("4ms");
        }

        /// <summary>
        /// Set Sensitivity Unit item ComboBox
        /// </summary>
        private void SetWatchdogUnitItem()
        {
            // Same two unit strings as for the interval; the watchdog handlers pass the selected
            // text to TimeUnitToIECTime.
            cmbWatchdogUnit.Items.Clear();
            cmbWatchdogUnit.Items.Add("µs");
            cmbWatchdogUnit.Items.Add("ms");
        }

        /// <summary>
        /// Set type item 
        /// </summary>
        /// <param name="data">task data</param>
        private void SetTaskDataType(ITaskObject data)
        {
            // Panels first, then each value before the type: the change handlers write the
            // event or status field of every visible panel into the task.
            this.SetTypeVisible(data.KindOf);

            switch (data.KindOf)
            {
                case KindOfTask.Cyclic:
                    this.cmbType.SelectedIndex = (int)CmbTypeIndex.Cyclic;
                    string strVal, strUnit;
                    GMCommonUtil.IECTimeToTimeUnit(data.Interval, out strVal, out strUnit);
                    // As elsewhere, the unit is taken from IntervalUnit rather than from the IEC
                    // time text.
                    strUnit = data.IntervalUnit;

					// A motion task (TaskTask) picks its cycle from the fixed list in cmbCyclic,
					// which Refill and SetTypeVisible show. Every other task edits a free number.
					if (this.TaskType == GMProgrammerDefine.TaskDefault.TaskTask)
					{
						bool exists = false;
						// The stored value is first matched against the list as it is. When it is
						// absent, it is converted to the other unit and tried again: 2000 with
						// unit µs is not listed, becomes 2 with unit ms, and "2ms" is selected.
						// When neither form is listed, "1ms" is chosen.
						if (this.cmbCyclic.Items.Contains(strVal + strUnit))
						{
							exists = true;
							this.cmbCyclic.SelectedIndex = cmbCyclic.Items.IndexOf(strVal + strUnit);
						}
                        else
                        {
							if (strUnit.Equals("ms"))
                            {
                                // float.Parse and ToString follow the current culture's number
                                // format.
                                strVal = (float.Parse(strVal) * 1000).ToString();
                                strUnit = "µs";
                            }
                            else
                            {
                                strVal = (float.Parse(strVal) / 1000).ToString();
                                strUnit = "ms";
                            }

                            if (this.cmbCyclic.Items.Contains(strVal + strUnit))
                            {
                                exists = true;
                                this.cmbCyclic.SelectedIndex = cmbCyclic.Items.IndexOf(strVal + strUnit);
                            }
                        }

						if (!exists)
						{
							this.cmbCyclic.SelectedIndex = cmbCyclic.Items.IndexOf("1ms");
						}
						
                        // Tag keeps the accepted index, so CmbCyclic_SelectedIndexChanged can go
                        // back to it when a new choice is refused.
                        this.cmbCyclic.Tag = cmbCyclic.SelectedIndex;
                    }
                    else
                    {
                        // Other task types show the value in the number box and the unit in the
                        // unit combo.
                        this.nudCyclic.Text = strVal;
                        this.cmbCyclicUnit.SelectedItem = strUnit;
                    }
                    break;
                case KindOfTask.Event:
                    this.txtEvent.Text = data.Event;
                    this.cmbType.SelectedIndex = (int)CmbTypeIndex.Event;
                    break;
                case KindOfTask.Status:
                    this.txtStatus.Text = data.Event;
                    this.cmbType.SelectedIndex = (int)CmbTypeIndex.Status;
                    break;
                case KindOfTask.Freewheeling:
                    this.cmbType.SelectedIndex = (int)CmbTypeIndex.Freewheeling;
                    break;
            }
        }

        /// <summary>
        /// Set task type visible
        /// </summary>
        /// <param name="kind">Type of task</param>
        private void SetTypeVisible(KindOfTask kind)
        {
            // Shows the panel that matches the kind. For a cyclic task it also picks the interval
            // editor by TaskType: the fixed list for TaskTask, only lblExternal for TaskMotion,
            // and the number with unit for other types. A kind not handled below, such as None,
            // leaves visibility unchanged.
            if (kind == KindOfTask.Cyclic)
            {
                this.pnlCyclic.Visible = true;
                this.pnlEvent.Visible = false;
                this.pnlStatus.Visible = false;

                if (this.TaskType == GMProgrammerDefine.TaskDefault.TaskTask)
                {
                    this.lblExternal.Visible = false;
                    this.nudCyclic.Visible = false;
                    this.cmbCyclicUnit.Visible = false;
                    this.cmbCyclic.Visible = true;
                }
                else if (this.TaskType == GMProgrammerDefine.TaskDefault.TaskMotion)
                {
                    this.lblExternal.Visible = true;
                    this.nudCyclic.Visible = false;
                    this.cmbCyclicUnit.Visible = false;
                    this.cmbCyclic.Visible = false;
                }
                else
                {
                    this.lblExternal.Visible = false;
                    this.nudCyclic.Visible = true;
                    this.cmbCyclicUnit.Visible = true;
                    this.cmbCyclic.Visible = false;
                }
            }

            if (kind == KindOfTask.Event)
            {
                this.pnlCyclic.Visible = false;
                this.pnlEvent.Visible = true;
                this.pnlStatus.Visible = false;

                this.lblExternal.Visible = false;
            }

            if (kind == KindOfTask.Status)
            {
                this.pnlCyclic.Visible = false;
                this.pnlEvent.Visible = false;
                this.pnlStatus.Visible = true;

                this.lblExternal.Visible = false;
            }

            if (kind == KindOfTask.Freewheeling)
            {
                this.pnlCyclic.Visible = false;
                this.pnlEvent.Visible = false;
                this.pnlStatus.Visible = false;

                this.lblExternal.Visible = false;
            }

            // External tasks show lblExternal, with all three panels hidden.
            if (kind == KindOfTask.External)
            {
                this.pnlCyclic.Visible = false;
                this.pnlEvent.Visible = false;
                this.pnlStatus.Visible = false;

                this.lblExternal.Visible = true;
            }
        }

        /// <summary>
        /// Set task watchdog
        /// </summary>
        /// <param name="watchdog">Watchdog data</param>
        private void SetTaskDataWatchdog(IWatchdog watchdog)
        {
            // Setting Checked raises CheckedChanged when the state changes, which runs
            // WatchdogValueChanged against the stored task.
            this.chkWatchdog.Checked = watchdog.Enabled;
            this.nudWatchdogTime.Enabled = watchdog.Enabled;
            this.cmbWatchdogUnit.Enabled = watchdog.Enabled;
            this.nudWatchdogSensitivity.Enabled = watchdog.Enabled;

            if (watchdog.Enabled)
            {
                // An empty stored time is filled in on the passed watchdog object from the current
                // control texts, before it is read back into them.
                if (string.IsNullOrEmpty(watchdog.Time))
                {
                    watchdog.Time = GMCommonUtil.TimeUnitToIECTime(this.nudWatchdogTime.Text, this.cmbWatchdogUnit.Text);
                }

                string strVal, strUnit;
                // When the IEC time cannot be split, the value part is still shown and the unit
                // falls back to "ms".
                if (GMCommonUtil.IECTimeToTimeUnit(watchdog.Time, out strVal, out strUnit))
                {
                    this.nudWatchdogTime.Text = strVal;
                    this.cmbWatchdogUnit.SelectedItem = strUnit;
                }
                else
                {
                    this.nudWatchdogTime.Text = strVal;
                    this.cmbWatchdogUnit.SelectedItem = "ms";
                }

                // Sensitivity is shown as the stored text.
                this.nudWatchdogSensitivity.Text = watchdog.Sensitivity;
            }
            else
            {
                this.nudWatchdogTime.Text = string.Empty;
                this.cmbWatchdogUnit.SelectedItem = string.Empty;
                this.nudWatchdogSensitivity.Text = string.Empty;
            }
        }

        /// <summary>
        /// Set Task POUs
        /// </summary>
        /// <param name="pous">pous</param>
        private void SetTaskDataPOUs(IPouObjectList pous)
        {
            // Rebuilds the table so that row i shows POU i of the list. The remove, move, change
            // and comment handlers depend on this when they use a row index as a list index.
            this.dgvPous.Rows.Clear();

            foreach (IPouObject pou in pous)
            {
                int rowIndex = this.dgvPous.Rows.Add();
                this.dgvPous.Rows[rowIndex].Cells[0].Value = pou.Name;
                // Writing the comment cell raises CellValueChanged. DgvPous_CellValueChanged then
                // finds the comment equal to the stored one and writes nothing.
                this.dgvPous.Rows[rowIndex].Cells[1].Value = pou.Comment;
            }

            // The current cell is cleared before the toolbar state is computed from the selection.
            this.dgvPous.CurrentCell = null;
            this.SetPOUsToolsEnabled();
        }

        /// <summary>
        /// set POUs tools enabled
        /// </summary>
        private void SetPOUsToolsEnabled()
        {
            // System tasks get no add, remove, change or open. Other tasks can always add, can
            // remove and open with at least one row selected, and can change with exactly one.
            DataGridViewSelectedRowCollection selectedRows = dgvPous.SelectedRows;

            if (this.TaskType == GMProgrammerDefine.TaskDefault.TaskSystem)
            {
                this.toolAddCall.Enabled = false;
                this.toolRemoveCall.Enabled = false;
                this.toolOpenPOU.Enabled = false;
                this.toolChangeCall.Enabled = false;
            }
            else
            {
                this.toolAddCall.Enabled = true;
                this.toolRemoveCall.Enabled = selectedRows.Count != 0;
                this.toolOpenPOU.Enabled = selectedRows.Count != 0;
                this.toolChangeCall.Enabled = selectedRows.Count == 1;
            }

            // Moving needs exactly one selected row that is not the first (for up) or the last
            // (for down), for every task type. With an empty table Count is 0, and the && stops
            // before Rows[0] is read.
            this.toolMoveUp.Enabled = (selectedRows.Count == 1 && !selectedRows.Contains(this.dgvPous.Rows[0]));
            this.toolMoveDown.Enabled = (selectedRows.Count == 1 && !selectedRows.Contains(this.dgvPous.Rows[dgvPous.Rows.Count - 1]));
        }

        /// <summary>
        /// Get task id to modify
        /// </summary>
        /// <returns>ITaskObject instance</returns>
        private ITaskObject GetTaskToModify()
        {
            // Null means GetObjectToModify refused (online) or failed; callers treat that as
            // read-only.
            IMetaObject data = this.GetObjectToModify();
            if (data == null)
            {
                return null;
            }

            return (ITaskObject)data.Object;
        }

        /// <summary>
        /// Get task configuration to read
        /// </summary>
        /// <returns>ITaskConfigObject Instance</returns>
        private ITaskConfigObject GetTaskConfigObjectToRead()
        {
            // The task configuration is the task's parent object. It is read straight from the
            // object manager and not cached.
            Guid taskConfigGuid = this.GetTaskToRead().MetaObject.ParentObjectGuid;
            IMetaObject data = SystemInstances.ObjectMgr.GetObjectToRead(this.ProjectHandle, taskConfigGuid);
            if (data == null)
            {
                return null;
            }

            return (ITaskConfigObject)data.Object;
        }

        /// <summary>
        /// Check if user logged in
        /// </summary>
        /// <returns>Ture if user logged in</returns>
        private bool IsLoggedIn()
        {
            // The application is taken to be the parent of the task configuration. An application
            // the online manager does not know counts as not logged in.
            Guid appGuid = this.ApplicationGuid();
            IOnlineApplication data = SystemInstances.OnlineMgr.GetApplication(appGuid);
            return data != null && data.IsLoggedIn;
        }

        /// <summary>
        /// Get application guid
        /// </summary>
        /// <returns>Guid</returns>
        private Guid ApplicationGuid()
        {
            // Guid.Empty when the configuration cannot be read.
            ITaskConfigObject config = GetTaskConfigObjectToRead();
            if (config == null)
            {
                return Guid.Empty;
            }

            return config.MetaObject.ParentObjectGuid;
        }

        /// <summary>
        /// Event
        /// </summary>
        private void NudPriority_TextChanged(object sender, EventArgs e)
        {
            // Wired in the designer to LostFocus, not TextChanged, so priority is written when the
            // box loses focus rather than on each keystroke.
            TaskObjectValueChanged((Control)sender);
        }

        /// <summary>
        /// Event
        /// </summary>
        private void CmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fires for user choices and also for SelectedIndex assignments in code, such as in
            // Refill and SetTaskDataType.
            TaskObjectValueChanged((Control)sender);
        }

        /// <summary>
        /// Event
        /// </summary>
        private void NudCyclic_TextChanged(object sender, EventArgs e)
        {
            // Wired to TextChanged, so each edit of the number, and each Text assignment in code,
            // runs the full check and save.
            TaskObjectValueChanged((Control)sender);
        }


		/// <summary>
		/// Event
		/// </summary>
		private void EditorLeave(object sender, EventArgs e)
		{
			// Attached to the Leave event of the whole editor. For user and system tasks, an
			// interval below the last bound computed by CheckTime is raised to that bound when
			// focus leaves the editor. Through TextChanged, that runs the usual check and store.
			if ((TaskType == GMProgrammerDefine.TaskDefault.TaskUser || TaskType == GMProgrammerDefine.TaskDefault.TaskSystem) && ((int)this.nudCyclic.Value < this.standardInterval))
			{
				this.nudCyclic.Text = this.standardInterval.ToString();
			}

		}

        /// <summary>
        /// Event
        /// </summary>
        private void CmbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            TaskObjectValueChanged((Control)sender);
        }

        /// <summary>
        /// Event
        /// </summary>
        private void CmbCyclic_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts the chosen item to µs for GMObjectsHelper.CheckTaskInterval: "2ms" gives
            // 2000 and "500µs" gives 500. A parse failure or a missing selection leaves 0.
            int interval = 0;

            try
            {
                if (cmbCyclic.SelectedItem.ToString().EndsWith("ms"))
                {
                    string strVal = cmbCyclic.SelectedItem.ToString().Replace("ms", string.Empty);
                    interval = (int.Parse(strVal)) * 1000;
                }
                else
                {
                    string strVal = cmbCyclic.SelectedItem.ToString().Replace("µs", string.Empty);
                    interval = int.Parse(strVal);
                }
            }
            catch
            { }

            // A true result refuses the choice: an error is shown and the index goes back to the
            // one kept in Tag, which raises this handler again for that item.
            bool dirty = GMObjectsHelper.CheckTaskInterval(interval);
            if (dirty)
            {                
                SystemInstances.MessageService.Error(GMCommon.Properties.Resources.GMECATMasterInterval_Error, "GMECATMasterInterval");
                cmbCyclic.SelectedIndex = (int)cmbCyclic.Tag;
            }
            else
            {
                // An accepted choice is applied first and only then recorded in Tag.
                this.TaskObjectValueChanged((Control)sender);
                cmbCyclic.Tag = cmbCyclic.SelectedIndex;
            }

            
        }

        /// <summary>
        /// Event
        /// </summary>
        private void TxtEvent_TextChanged(object sender, EventArgs e)
        {
            // Wired to both TextChanged and LostFocus, so the event is checked and saved on every
            // keystroke and again when focus leaves.
            TaskObjectValueChanged((Control)sender);
        }

        /// <summary>
        /// Event
        /// </summary>
        private void TxtStatus_TextChanged(object sender, EventArgs e)
        {
            // Wired the same way as TxtEvent_TextChanged.
            TaskObjectValueChanged((Control)sender);
        }

        #region Watchdog

        /// <summary>
        /// Event
        /// </summary>
        private void ChkWatchdog_CheckedChanged(object sender, EventArgs e)
        {
            // Runs for both states; it is the only watchdog handler that reacts while the watchdog
            // is off.
            WatchdogValueChanged((Control)sender);
        }

        /// <summary>
        /// Event
        /// </summary>
        private void NudWatchdogTime_TextChanged(object sender, EventArgs e)
        {
            // Wired to LostFocus, like the sensitivity handler. Changes are ignored while the
            // watchdog is unchecked.
            if (!chkWatchdog.Checked)
                return;

            WatchdogValueChanged((Control)sender);
        }

        /// <summary>
        /// Event
        /// </summary>
        private void CmbWatchdogUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!chkWatchdog.Checked)
                return;

            WatchdogValueChanged((Control)sender);
        }

        /// <summary>
        /// Event
        /// </summary>
        private void NudWatchdogSensitivity_TextChanged(object sender, EventArgs e)
        {
            if (!chkWatchdog.Checked)
                return;

            WatchdogValueChanged((Control)sender);
        }

        #endregion

        #region Event handle of POUs tools

        /// <summary>
        /// Event
        /// </summary>
        private void ToolAddCall_Click(object sender, EventArgs e)
        {
            // The assistant returns a POU id, or null when cancelled. CreatePOU is called on the
            // modifiable copy, and the null-conditional gives null when no copy can be had, which
            // ends the handler.
            string idPou = TriggerInputAssistant(sender);
            if (idPou == null)
            {
                return;
            }

            IPouObject pou = GetTaskToModify()?.CreatePOU(idPou);
            if (pou != null)
            {
                // The second GetTaskToModify returns the same cached copy, so the new POU is added
                // to the object CreatePOU came from. Save and Refill then rebuild the table.
                GetTaskToModify().POUs.Add(pou);
                this.Save(true);
                this.Refill();
            }
        }

        /// <summary>
        /// Event
        /// </summary>
        private void ToolRemoveCall_Click(object sender, EventArgs e)
        {
            // Selected rows come in selection order, so their indices are sorted and reversed.
            // With rows 1 and 3 selected, 3 is removed before 1, and removing the higher index
            // first leaves the lower one pointing at the same POU.
            List<int> index = new List<int>();
            foreach (DataGridViewRow row in this.dgvPous.SelectedRows)
            {
                index.Add(row.Index);
            }

            index.Sort();
            index.Reverse();

            ITaskObject data = this.GetTaskToModify();
            // When no modifiable copy is available, nothing is removed and the table stays as it
            // is.
            if(data != null)
            {
                foreach (int i in index)
                {
                    data.POUs.RemoveAt(i);
                }

                Save(true);
                Refill();
            }            
        }

        /// <summary>
        /// Event
        /// </summary>
        private void ToolChangeCall_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selectedRows = this.dgvPous.SelectedRows;
            if (selectedRows.Count == 1)
            {
                string idPou = this.TriggerInputAssistant(sender);
                if (idPou == null)
                {
                    return;
                }

                IPouObject pou = this.GetTaskToModify()?.CreatePOU(idPou);
                if (pou != null)
                {
                    // The chosen POU replaces the call at the selected row's index and keeps its
                    // place in the order.
                    this.GetTaskToModify().POUs[selectedRows[0].Index] = pou;
                    this.Save(true);
                    this.Refill();
                }
            }
        }

        /// <summary>
        /// Event
        /// </summary>
        private void ToolMoveUp_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selectedRows = this.dgvPous.SelectedRows;
            if (selectedRows.Count == 1)
            {
                // SetPOUsToolsEnabled enables this button only when the row is not the first, so
                // index - 1 is at least 0.
                int index = selectedRows[0].Index;
                
                if (this.GetTaskToModify() == null)
                {
                    return;
                }

                // All four GetTaskToModify calls return the one cached copy, so the swap happens
                // inside a single object before it is saved.
                IPouObject pou = this.GetTaskToModify().POUs[index];
                this.GetTaskToModify().POUs[index] = this.GetTaskToModify().POUs[index - 1];
                this.GetTaskToModify().POUs[index - 1] = pou;
               
                this.Save(true);
                this.Refill();
                // Refill has rebuilt the rows, so the moved POU is selected again at its new
                // index.
                this.dgvPous.Rows[index - 1].Selected = true;
            }
        }

        /// <summary>
        /// Event
        /// </summary>
        private void ToolMoveDown_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selectedRows = this.dgvPous.SelectedRows;
            if (selectedRows.Count == 1)
            {
                // The button is enabled only when the row is not the last, so index + 1 is still a
                // valid list index.
                int index = selectedRows[0].Index;
                
                if (this.GetTaskToModify() == null)
                {
                    return;
                }

                IPouObject pou = this.GetTaskToModify().POUs[index];
                this.GetTaskToModify().POUs[index] = this.GetTaskToModify().POUs[index + 1];
                this.GetTaskToModify().POUs[index + 1] = pou;
                
                this.Save(true); 
                this.Refill();
                // The moved POU is selected again in the rebuilt rows, one place lower.
                this.dgvPous.Rows[index + 1].Selected = true;
            }
        }

        /// <summary>
        /// Event
        /// </summary>
        private void ToolOpenPOU_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in this.dgvPous.SelectedRows)
            {
                // The POU is looked up by the name in the first cell. The first of the returned
                // guids is opened with the default editor for a POU with that object's embedded
                // types.
                Guid[] pouGuid = SystemInstances.ObjectMgr.GetAllObjects(this.ProjectHandle, dgvPous.Rows[row.Index].Cells[0].Value.ToString());
                IMetaObjectStub metaObject = SystemInstances.ObjectMgr.GetMetaObjectStub(this.ProjectHandle, pouGuid[0]);
                Type[] embeddedObjType = metaObject.EmbeddedObjectTypes;
                Guid factory = SystemInstances.Engine.Frame.ViewFactoryManager.GetDefaultEditorViewFactory(typeof(IPOUObject), embeddedObjType);
                SystemInstances.Engine.Frame.OpenEditorView(metaObject, factory, null);
            }
        }

        #endregion

        #region Interaction with POU table

        /// <summary>
        /// Event
        /// </summary>
        private void DgvPous_SelectionChanged(object sender, EventArgs e)
        {
            // Keeps the toolbar in step with each selection change.
            this.SetPOUsToolsEnabled();
        }

        /// <summary>
        /// Event
        /// </summary>
        private void DgvPous_DragEnter(object sender, DragEventArgs e)
        {
            INavigatorDragData dragData = LoadNavigatorDragData(e.Data);
            if (dragData != null)
            {
                // Drag data from another project or another process gets DragDropEffects.None.
                if ((dragData.SourceProjectHandle == SystemInstances.Engine.Projects.PrimaryProject.Handle)
                    && (dragData.SourceProcessHandle == Process.GetCurrentProcess().Id))
                {
                    bool existsInValidPou = false;
                    // One valid POU among the dragged objects is enough for a copy effect.
                    foreach (Guid objGuid in dragData.ObjectGuids)
                    {
                        IMetaObjectStub metaObject = SystemInstances.ObjectMgr.GetMetaObjectStub(dragData.SourceProjectHandle, objGuid);
                        if (IsValidPOUForTask(metaObject.ProjectHandle, metaObject.ObjectGuid))
                        {
                            existsInValidPou = true;
                            break;
                        }
                    }

                    e.Effect = existsInValidPou ? DragDropEffects.Copy : DragDropEffects.None;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Event
        /// </summary>
        private void DgvPous_DragDrop(object sender, DragEventArgs e)
        {
            // Applies the same source checks as DgvPous_DragEnter. Nothing is added when no
            // modifiable copy can be had.
            INavigatorDragData dragData = LoadNavigatorDragData(e.Data);
            if (dragData != null)
            {
                if ((dragData.SourceProjectHandle == SystemInstances.Engine.Projects.PrimaryProject.Handle)
                    && (dragData.SourceProcessHandle == Process.GetCurrentProcess().Id))
                {
                    if (GetTaskToModify() == null)
                    {
                        return;
                    }

                    // Each dragged object is added by its name through CreatePOU and saved on its
                    // own, and the table is refilled after each commit.
                    foreach (Guid objGuid in dragData.ObjectGuids)
                    {
                        IMetaObjectStub metaObject = SystemInstances.ObjectMgr.GetMetaObjectStub(dragData.SourceProjectHandle, objGuid);
                        IPouObject pou = GetTaskToModify().CreatePOU(metaObject.Name);
                        GetTaskToModify().POUs.Add(pou);
                        this.Save(true);
                        // After a commit the cache is null, so the next GetTaskToModify in the
                        // loop fetches a fresh copy.
                        if (this.metaObject == null)
                        {
                            this.Refill();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check if the POU in task
        /// </summary>
        /// <param name="nProjectHandle">The project handle of the object</param>
        /// <param name="objGuid">POU guid</param>
        /// <returns>If the POU in task return true otherwise return false</returns>
        private bool IsValidPOUForTask(int nProjectHandle, Guid objGuid)
        {
            // Accepts only POU objects of this project. A POU outside any application, or in the
            // task's own application, is valid. A POU in another application is valid when the
            // dotted full name of the task's application starts with that application's name.
            if (this.ProjectHandle != nProjectHandle)
            {
                return false;
            }

            IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(nProjectHandle, objGuid);
            if ((metaObject == null) || !(metaObject.Object is IPOUObject))
            {
                return false;
            }

            Guid appGuid = GetApplicationGuid(this.ProjectHandle, this.ObjectGuid);
            Guid intersectionGuid = GetApplicationGuid(nProjectHandle, objGuid);
            if ((intersectionGuid == Guid.Empty) || (intersectionGuid == appGuid))
            {
                return true;
            }

            string dottedFullName = SystemInstances.ObjectMgr.GetDottedFullName(this.ProjectHandle, appGuid);
            string strIntersectionName = SystemInstances.ObjectMgr.GetDottedFullName(nProjectHandle, intersectionGuid);

            // Example: a task application "Dev.App.Child" and a POU application "Dev.App" pass,
            // because the first name starts with the second.
            return dottedFullName.StartsWith(strIntersectionName);
        }
		#endregion

		#region operate TextBox
		/// <summary>
		/// Click btnEvent button
		/// </summary>
		/// <param name="sender">The object which trigger</param>
		/// <param name="e">Event argument</param>
		private void BtnEvent_Click(object sender, EventArgs e)
		{
			// The chosen variable name goes into the text box, whose TextChanged handler then
			// checks it and stores it as the task's event.
			string variable = TriggerInputAssistant(sender);
			if (variable == null)
			{
				return;
			}

			this.txtEvent.Text = variable;
		}

		/// <summary>
		/// Click btnStatus button
		/// </summary>
		/// <param name="sender">The object which trigger</param>
		/// <param name="e">Event argument</param>
		private void BtnStatus_Click(object sender, EventArgs e)
		{
			string variable = TriggerInputAssistant(sender);
			if (variable == null)
			{
				return;
			}

			this.txtStatus.Text = variable;
		}

		#endregion

		#region interface to show error message

		/// <summary>
		/// Set error message
		/// </summary>
		private void SetError(Control control, string message)
        {
            // The icon sits left of nudCyclic and right of every other control.
            this.errorProvider1.SetError(control, message);
			if ((control == this.nudCyclic))
			{
				this.errorProvider1.SetIconAlignment(control, ErrorIconAlignment.MiddleLeft);
			}
			else
			{
				this.errorProvider1.SetIconAlignment(control, ErrorIconAlignment.MiddleRight);
			}
			
        }


        /// <summary>
        /// Clear Error Message
        /// </summary>
        private void ClearError(Control control)
        {
            // An empty message removes the icon.
            this.errorProvider1.SetError(control, string.Empty);
        }


       
        #endregion

        /// <summary>
        /// Event
        /// </summary>
        private void DgvPous_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores edits before SetObject has assigned an object, and edits outside column 1,
            // the comment column; the POU column is read-only.
            if ((this.ProjectHandle == -1)
                || (this.ObjectGuid == Guid.Empty)
                || (e.ColumnIndex != 1)
                )
            {
                return;
            }

            ITaskObject tkObject = this.GetTaskToRead();
            if (tkObject == null)
            {
                return;
            }

            DataGridView tmpDGV = sender as DataGridView;
            string name = tmpDGV[e.ColumnIndex, e.RowIndex].Value.ToString();
            // The row index is used as the index into POUs, which works because SetTaskDataPOUs
            // fills the rows in list order.
            if (tkObject.POUs[e.RowIndex].Comment != name)
            {
                ITaskObject tObject = this.GetTaskToModify();
                if (tObject == null)
                {
                    return;
                }

                // Only the comment of that POU changes before the commit.
                tObject.POUs[e.RowIndex].Comment = name;
                this.Save(true);
                if (this.metaObject == null)
                {
                    // The rows are refilled after the grid has ended its edit, which clearing
                    // them inside this event would break.
                    this.BeginInvoke(new MethodInvoker(this.Refill));
                }
            }
        }

        #endregion
    }
}
