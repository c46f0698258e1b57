/*
 * A WinForms editor page for commissioning a single servo axis: it shows power and communication
 * state, a set/actual grid for position, velocity, acceleration and torque, an error grid, and
 * buttons and numeric fields that drive function-block inputs on the controller. On login to an
 * application whose name contains "HiddenOnlineConfigModeApp", CreateWatches registers one online
 * watch per controller variable, and each watch's Changed handler updates the UI. The static
 * WriteValue helper writes single variables through a short-lived watch. The text of powerStsTxt
 * ("On"/"Off") and the isUpdateTextFields flag are shared state that many handlers read before
 * acting. Commands follow one pattern: a button writes an Execute or Inch input true, and a Done,
 * Error or Busy watcher later writes it back to false and calls EnableUpdate to restore the button
 * states. Watches are suspended while the page is hidden, and released on logout and on Dispose.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using CommonResources = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;
using Lorvolin.GMProgrammer.GMRTEX.Commissioning.View;
using Lorvolin.GMProgrammer.GMRTEX.Commissioning.Watch;
using Lorvolin.GMProgrammer.GMRTEX.Commissioning.Watch.Vo;
using Lorvolin.GMProgrammer.GMRTEX.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMRTEX.Commissioning
{
    /// <summary>
    /// The page owns every IOnlineVarRef it keeps in ovrs and releases them on logout and in
    /// Dispose; it also disposes the AppStateWatcher it creates in its constructor.
    /// </summary>
    internal class CommissioningPage : UserControl, IEditorPage, IEditorPageAppearance2, IEditorPageAppearance, IVisibleEditor
    {
        #region Private Fields

            // Editor instance.
            private CommissioningEditor editor = null;

            // DataTable of monitor (Position , Velocity , Acceleration , Torque)
            private DataTable dataTable = new DataTable("monitor");

            // OnlineVarRef (For Monitor target variable)
            private List<IOnlineVarRef> ovrs = new List<IOnlineVarRef>();

            // Page hidden state
            private bool isHidden;

            // TextField update disable flag. when Monitor value change, cause "Textfield value change event", when monitor value, correct, report Error.
            // use this flag for protect this problem.
            private bool isUpdateTextFields;

            // watcher.
            private AppStateWatcher appStateWatcher;

            //A string variable when the message which is acquired when a bit becomes ON at Server in acquisition of sequential error information is inconsistent
            private string strPosErr;

            // Error ID String
            private string idDriveErr;

            // Error Detail String
            private string strDriveErr;

            // posErr ID  
            private uint idPosErr = 0;

            // error info display grid
            private DataGridErrorView dgErrView;

            // FbeFBError info display grid
            private ArrayList fbeErrorList = new ArrayList();

            // Designer components
            private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor

            // Constructor
            public CommissioningPage(CommissioningEditor editPram)
            {
                // Initialize GUI component
                this.InitializeComponent();

                // Initialize grid view for monitoring
                this.InitializeGrid();

                // Initialize grid view instance for error display
                this.dgErrView = new DataGridErrorView();
                // DataGridErrorView takes over dgvError here, so InitializeComponent must have run
                // first; every later error refresh (RefreshDwError, RefreshDriverError,
                // RefreshFBError) goes through this object.
                this.dgErrView.Init(this.dgvError);

                // Set editor instance
                Editor1 = editPram;

                // Set view state.
                this.ovrs = new List<IOnlineVarRef>();

                // The watcher is built from Editor, which reads Editor1, so the editor assignment
                // above has to come before this line.
                this.appStateWatcher = new AppStateWatcher(Editor);
                // Both handlers are attached before the logged-in check, so login and logout
                // raised after construction reach the page; Dispose later disposes the watcher.
                this.appStateWatcher.AfterLogin += new AppStateWatcher.AppStateEventHandler(this.OnAfterLogin);
                this.appStateWatcher.AfterLogout += new AppStateWatcher.AppStateEventHandler(this.OnAfterLogout);
                // If the session is already logged in, OnAfterLogin runs at once so watches and
                // controls are set up without waiting for the event; otherwise the page starts in
                // its offline layout with only the offline label visible.
                if (this.appStateWatcher.IsLoggedIn())
                {
                    this.OnAfterLogin(this, EventArgs.Empty);
                }
                else
                {
                    SetVisibility(false);
                }
            }

        #endregion

        #region Property

            /// <summary>
            /// Setting IsHidden suspends all watches when true, and when false and still logged in
            /// resumes them, creating them first if none exist; see UpdateWatchState.
            /// </summary>
            public bool IsHidden
            {
                get { return isHidden; }
                set
                {
                    isHidden = value;
                    this.UpdateWatchState(isHidden);
                }
            }

            public bool HasOnlineMode
            {
                get { return true; }
            }

            public string PageIdentifier
            {
                get { return "CustomizedCommissioning"; }
            }

            public CommissioningEditor Editor
            {
                get { return this.Editor1; }
            }

            public Control Control
            {
                get { return this; }
            }

            public Icon Icon
            {
                get { return null; }
            }

            public string PageName
            {
                get { return CommonResources.CommissioningPageName; }
            }


            /// <summary>
            /// Editor1 and the read-only Editor both expose the same editor field, and the code
            /// uses them interchangeably; the inch handlers read the field directly.
            /// </summary>
            public CommissioningEditor Editor1 { get => editor; set => editor = value; }
            private bool ReloadMember { get; set; }

        #endregion

        #region Emun

            public enum ItemID
            {
                PowerState,
                CommState,
                InDistance,
                InVelocity,
                InAcceleration,
                InDeacceleration,
                InJerk,
                PosState,
                PositionSet,
                PositionAct,
                VelocitySet,
                VelocityAct,
                AccelerationSet,
                AccelerationAct,
                TorqueSet,
                TorqueAct,
                PosErrID,
                PosErrString,
                FBError,
                DriveErrId,
                DriveErrString,
                ItemCount
            }

            /// <summary>
            /// UI states passed to EnableUpdate; each value selects which buttons, images and
            /// parameter fields are enabled. PowerON is the idle state that the command-completion
            /// handlers return to.
            /// </summary>
            private enum Status
            {
                PowerOFF,
                PowerON, // Stop
                Homing,
                Joging,
                Inching,
                InchMouseDown,
                Stopping,

            }

            /// <summary>
            /// Values are row indexes into dataTable and must match the order in which
            /// InitializeGrid adds rows: Position 0, Velocity 1, Accel 2, Torque 3. RowCount equals
            /// the number of rows, 4.
            /// </summary>
            private enum Row
            {
                Position,
                Velocity,
                Accel,
                Torque,
                RowCount,
            }

            /// <summary>
            /// Column indexes into dataTable in the order InitializeGrid adds them: Title 0,
            /// SetValue 1, ActualValue 2.
            /// </summary>
            private enum Colmn
            {
                Title,
                SetValue,
                ActualValue,
            }

        #endregion

        #region Public

            // Get real value.
            public static bool GetRealValueFromIECText(string fromStr, out double cnvVal)
            {
                // cnvVal is preset because an out parameter must be assigned; it stays 0.0 when
                // both conversions below throw and the method returns false.
                cnvVal = 0.0;

                // Get IEC270 Converter
                IConverterFromIEC stc = SystemInstances.LanguageModelMgr.GetConverterFromIEC();
                // First try: parse as REAL. If the converter throws, or its result is not a boxed
                // double so the cast throws, control drops to the integer attempt below.
                try
                {
                    TypeClass typeClass;
                    object realVal = null;
                    stc.GetReal(fromStr, out realVal, out typeClass);
                    cnvVal = (double)realVal;
                    return true;
                }
                catch { }

                try
                {
                    // execute coonversion.
                    TypeClass typeClass;
                    object lVal = null;
                    stc.GetInteger(fromStr, out lVal, out typeClass);
                    cnvVal = Convert.ToDouble(lVal);
                    return true;
                }
                catch { }

                // Reached only when both conversions threw; WriteParamReal treats this false as
                // invalid input and cancels the field's validation.
                return false;
            }

            // Get IEC REAL string
            public static bool GetIECRealText(object from, out string iecStr)
            {
                // iecStr is preset so the caller gets a defined string even when formatting fails
                // and false is returned.
                iecStr = string.Empty;

                // Get IECToRealConverter
                IConverterToIEC cts = SystemInstances.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.Decimal);
                // Formats the value as an LReal in decimal display mode; any exception from the
                // converter, including for a value it cannot take as LReal, becomes a false
                // return.
                try
                {
                    iecStr = cts.GetReal(from, TypeClass.LReal);
                    return true;
                }
                catch { }

                return false;
            }

            // To String type Communication Status
            public static string TranslateCommunicationState(ushort num)
            {
                StringBuilder strBuf = new StringBuilder();
                // 0xFFFF is tested first because it would otherwise fall into the >= 1000 branch
                // further down.
                if (num == 0xFFFF)
                {
                    strBuf.Append(CommonResources.CommunicationState_FFFF);
                }
                else if (num >= 0 && num < 10)
                {
                    strBuf.Append(CommonResources.CommunicationState_0_9);
                }
                else if (num >= 10 && num < 20)
                {
                    strBuf.Append(CommonResources.CommunicationState_10_19);
                }
                else if (num >= 20 && num < 30)
                {
                    strBuf.Append(CommonResources.CommunicationState_20_29);
                }
                else if (num >= 80 && num < 90)
                {
                    strBuf.Append(CommonResources.CommunicationState_80_89);
                }
                else if (num >= 90 && num < 100)
                {
                    strBuf.Append(CommonResources.CommunicationState_90);
                }
                else if (num == 100)
                {
                    strBuf.Append(CommonResources.CommunicationState_100);
                }
                else if (num >= 200 && num <= 210)
                {
                    strBuf.Append(CommonResources.CommunicationState_200_210);
                }
                else if (num >= 1000)
                {
                    strBuf.Append(CommonResources.CommunicationState_1000);
                }
                else
                {
                    // Numbers in the gaps between the ranges, such as 30 to 79, 101 to 199 or 211
                    // to 999, get the unknown text.
                    strBuf.Append(CommonResources.CommunicationState_unknown);
                }
                // The raw number is always appended, e.g. 15 gives the 10–19 text followed by "
                // (15)", and 65535 gives the FFFF text followed by " (65535)".
                strBuf.AppendFormat(" ({0})", num);

                return strBuf.ToString();
            }

            // Write a value to variable(For read/write)
            public static bool WriteValue(string var, Guid gdApp, string stDriveInstPath, object obj)
            {
                IVarRef varRef;
                IOnlineVarRef ovr = null;
                IOnlineApplication oa;
                IOnlineVarRef[] ovrs;

                try
                {
                    // The full variable name is the instance path, a dot, then the variable, e.g.
                    // path "Axis" and var "pwr.bRegulatorOn" address "Axis.pwr.bRegulatorOn".
                    varRef = SystemInstances.LanguageModelMgr.GetVarReference(gdApp, stDriveInstPath + "." + var);
                    // A temporary watch is created only to carry the value in PreparedValue; it is
                    // released in the finally block whether or not the write succeeds.
                    ovr = SystemInstances.OnlineMgr.CreateWatch(varRef);
                    ovr.PreparedValue = obj;
                    oa = SystemInstances.OnlineMgr.GetApplication(gdApp);

                    ovrs = new IOnlineVarRef[1];
                    ovrs[0] = ovr;

                    // WriteVariables takes an array, so the single watch is wrapped in a
                    // one-element array.
                    oa.WriteVariables(ovrs);
                    return true;
                }
                catch
                {
                    // Any failure along the chain, including a null watch or application, is
                    // reported to the user as a communication error and turns into a false return;
                    // every call in this class ignores that return value.
                    SystemInstances.Engine.MessageService.Error(CommonResources.CommissiongCommunicationErr);
                }
                finally
                {
                    // ovr is null only when the failure happened before CreateWatch returned, so
                    // Release runs for every watch that was actually created.
                    if (ovr != null)
                    {
                        ovr.Release();
                    }
                }
                return false;
            }

            // Watch Registration
            public static IOnlineVarRef MakeOnlineVarRef(Guid appGuid, string stDriveInstPath, string item, OnlineVarRefEventHandler chgEventHandler)
            {
                try
                {
                    // GetOnlineVar returns null on failure; subscribing to Changed on null then
                    // throws and the catch below reports it, so a null result from this method
                    // comes with an error message.
                    IOnlineVarRef onlineVarRef = GetOnlineVar(appGuid, stDriveInstPath, item);
                    onlineVarRef.Changed += new OnlineVarRefEventHandler(chgEventHandler);
                    // The handler is invoked once right away with the fresh watch, so the UI
                    // reflects the current state without waiting for a change; this is why every
                    // handler first checks State and PreparedValue.
                    chgEventHandler(onlineVarRef);

                    return onlineVarRef;
                }
                catch
                {
                    SystemInstances.Engine.MessageService.Error(CommonResources.CommissiongCommunicationErr);
                    return null;
                }
            }

            // Get Online Value.
            public static object GetOnlineVlue(Guid appGuid, string stDriveInstPath, string item)
            {
                IOnlineVarRef onlineVarRef = null;
                try
                {
                    // A one-shot read: a new watch is created, its value taken only if State is
                    // Ok, and the watch released in finally. Any other state yields null, which
                    // the callers treat like false.
                    onlineVarRef = GetOnlineVar(appGuid, stDriveInstPath, item);

                    if (onlineVarRef.State == VarRefState.Ok)
                    {
                        return onlineVarRef.Value;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch
                {
                    SystemInstances.Engine.MessageService.Error(CommonResources.CommissiongCommunicationErr);
                    return null;
                }
                finally
                {
                    if (onlineVarRef != null)
                    {
                        onlineVarRef.Release();
                    }
                }
            }

            // Get OnlineVarRef
            public static IOnlineVarRef GetOnlineVar(Guid appGuid, string stDriveInstPath, string item)
            {
                try
                {
                    // Builds the same "path.item" name as WriteValue; any failure returns null
                    // silently and is reported by the caller instead.
                    IVarRef varRef = SystemInstances.LanguageModelMgr.GetVarReference(appGuid, stDriveInstPath + "." + item);
                    return SystemInstances.OnlineMgr.CreateWatch(varRef);
                }
                catch
                {
                    return null;
                }
            }

            // watch off. for unloaded.
            public void SuspendWatches()
            {
                // Suspends every registered watch without releasing it, so ResumeWatches can
                // restart the same set later.
                foreach (IOnlineVarRef ovr in this.ovrs)
                {
                    ovr.SuspendMonitoring();
                }
            }

            // watch on. for loaded.
            public void ResumeWatches()
            {
                foreach (IOnlineVarRef ovr in this.ovrs)
                {
                    ovr.ResumeMonitoring();
                }
            }

            // Called when refreshing.
            internal void Reload()
            {
                try
                {
                    this.ReloadMember = true;
                }
                finally
                {
                    this.ReloadMember = false;
                }
            }

            // Called when saving.
            internal void Save(bool bCommit)
            {
            }

        #endregion

        #region private method.

            /// <summary>
            /// Returns false only while isUpdateTextFields is set, that is, while a monitored value
            /// is being copied into a field, so that copy is not written back. Otherwise it returns
            /// true even when no device is found or the static write fails.
            /// </summary>
            private bool WriteValue(string stVar, object value, uint paramID, CancelEventArgs cancelEvent)
            {
                if (this.isUpdateTextFields)
                {
                    return false;
                }

                // Get application ID of device
                Guid gd = Editor.GetAppGuid();

                // Get device object
                IDeviceObject idev = Editor.GetDevice(false);
                // Writes under Commissioning.InstancePath of the device name, the same path under
                // which the inch and stop variables are watched.
                if (idev != null)
                {
                    // Write Value.
                    WriteValue(stVar, gd, Commissioning.InstancePath(idev.MetaObject.Name), value);
                }
                return true;

            }

            /// <summary>
            /// The text is parsed with the IEC converter; on failure the Validating event is
            /// cancelled, which keeps focus in the field, and nothing is written. With a null
            /// cancelEvent, as from ReadAndWriteParam, the failure only returns false.
            /// </summary>
            private bool WriteParamReal(string stVar, string text, uint paramID, CancelEventArgs cancelEvent)
            {
                double d;
                if (!GetRealValueFromIECText(text, out d))
                {
                    if (cancelEvent != null)
                    {
                        cancelEvent.Cancel = true;
                    }
                    return false;
                }
                else
                {
                    // The parsed double, not the text, is passed on, so the controller receives a
                    // numeric value.
                    return WriteValue(stVar, d, paramID, cancelEvent);
                }
            }

            /// <summary>
            /// Copies a host parameter of the connector into a field and then into the controller
            /// variable. A missing parameter, or a value that decimal.Parse cannot read, lands in
            /// the catch and is reported as a communication error.
            /// </summary>
            private void ReadAndWriteParam(string stVar, NumericUpDown tb, uint param)
            {
                // Get connector
                IConnector conn = Editor.GetConnector3(false);

                try
                {
                    // Get Value from connector.
                    if (conn != null)
                    {
                        string s = ((IDataElement)conn.HostParameterSet.GetParameter((long)param)).Value;

                        // Display in to textbox.
                        tb.Value = decimal.Parse(s);

                        // Write in to variable.
                        WriteParamReal(stVar, s, param, null);
                    }
                }
                catch
                {
                    SystemInstances.Engine.MessageService.Error(CommonResources.CommissiongCommunicationErr);
                }
            }

            private void SetGridCellRealValue(Row row, Colmn col, IOnlineVarRef varRef)
            {
                try
                {
                    // Only Ok states update the cell. The cast requires a boxed double; any
                    // exception, such as a wrong type, is swallowed so a bad value just leaves the
                    // cell as it was.
                    if (varRef.State == VarRefState.Ok)
                    {
                        // Format "F" uses the current culture's default number of decimals, e.g.
                        // 12.3456 shows as 12.35 where that default is two.
                        double val = (double)varRef.Value;
                        (((DataTable)this.dgvMonitor.DataSource).Rows[(int)row])[(int)col] = val.ToString("F");
                    }
                }
                catch { }
            }

            private void SetMonitorValueIntoTextbox(NumericUpDown textBox, IOnlineVarRef varRef)
            {
                // Skips when the value is not Ok, when a write to this variable is pending
                // (PreparedValue set), or when another copy into a field is already in progress.
                if (varRef.State == VarRefState.Ok && varRef.PreparedValue == null && !this.isUpdateTextFields)
                {
                    // TextChanged event may occur
                    this.isUpdateTextFields = true;
                    // The flag is raised before Text is touched and cleared in finally, so the
                    // instance WriteValue refuses writes for the whole copy and a failed
                    // conversion cannot leave the flag stuck on.
                    try
                    {
                        string s;
                        GetIECRealText(varRef.Value, out s);
                        textBox.Text = s;
                    }
                    catch
                    {
                    }
                    finally
                    {
                        this.isUpdateTextFields = false;
                    }
                }
            }


            // Create watch for Editor using
            private void CreateWatches()
            {

                // Needs both a device and an application id. A non-empty ovrs means the watches
                // already exist, so a second call, e.g. from UpdateWatchState after OnAfterLogin,
                // registers no duplicates until ReleaseWatches empties the list.
                IDeviceObject device = Editor.GetDevice(false);
                Guid appId = Editor.GetAppGuid();

                // Check
                // -CoDeSys Online configuration is enabled ?
                // -Already create watch ?
                if (device == null || appId == Guid.Empty || this.ovrs.Count > 0)
                {
                    return;
                }

                //---------------------------
                // Update Grid View Monitor
                //---------------------------
                // Power Status 
                RegistVarWatcher("pwr.Status", this.OnPowerStatusChanged, "_Comm2_");
                // Communication Status
                RegistVarWatcher("WCommunicationState", this.OnCommStatusChanged);
                // Position Set
                RegistVarWatcher("FSetPosition", this.OnSetPosChanged);
                // Position Actual
                RegistVarWatcher("FActPosition", this.OnActPosChanged);
                // Velocity Set
                RegistVarWatcher("FSetVelocity", this.OnSetVelChanged);
                // Velocity Actual
                RegistVarWatcher("FActVelocity", this.OnActVelChanged);
                // acceleration Set
                RegistVarWatcher("FSetAcceleration", this.OnSetAccChanged);
                // acceleration Actual
                RegistVarWatcher("FActAcceleration", this.OnActAccChanged);
                // Torque Actual
                RegistVarWatcher("FActTorque", this.OnActTorqueChanged);

                //-----------------------------
                // Update Inch operation parameter textfield.
                //-----------------------------
                //  Inch distance
                RegistVarWatcher("sic.Distance", this.OnInchDistance, "_Comm2_");
                //  Inch velocity
                RegistVarWatcher("sic.Velocity", this.OnInchVelocity, "_Comm2_");
                //  Inch acceleration
                RegistVarWatcher("sic.Acceleration", this.OnInchAcceleration, "_Comm2_");
                //  Inch deceleration
                RegistVarWatcher("sic.Deceleration", this.OnInchDeceleration, "_Comm2_");
                //  Inch jerk
                RegistVarWatcher("sic.Jerk", this.OnInchJerk, "_Comm2_");

                //---------------------------
                // Position FB status watcher
                //----------------------------
                // Clear Done
                RegistVarWatcher("rst.Done", this.OnErrClearDone, "_Comm2_");
                // Clear Error
                RegistVarWatcher("rst.Error", this.OnErrClearDone, "_Comm2_");

                //------------------
                // Error Watcher
                //------------------
                // Position Error Flag
                RegistVarWatcher("BError", this.OnPosErrorChanged);

                // Position Error ID
                RegistVarWatcher("DwErrorID", this.OnErrorIDChanged);

                // FBE Error
                RegistVarWatcher("FbeFBError", this.OnFBErrorChanged);

                // Drive Error      
                RegistVarWatcher("UiDriveInterfaceError", this.OnDriveInterfaceErrorChanged);

                // Drive Error Detail
                RegistVarWatcher("StrDriveInterfaceError", this.OnDriveInterfaceErrorStrChanged);

                //---------------------------
                //  Homing Status Watcher
                //----------------------------
                // Homing Execute Clear(Done)
                RegistVarWatcher("pch.Done", this.OnHomeExecuteClear, "_Comm2_");
                // Homing Execute Clear(Error)
                RegistVarWatcher("pch.Error", this.OnHomeExecuteClear, "_Comm2_");
                // Homing Execute Clear(CommandAborted)
                RegistVarWatcher("pch.CommandAborted", this.OnHomeExecuteClear, "_Comm2_");

                //-----------------------
                // Drive state observe
                //------------------------
                // Homing
                RegistVarWatcher("pch.Busy", this.ChangeBusyStatus, "_Comm2_");
                // Jogging
                RegistVarWatcher("mjg.Busy", this.ChangeBusyStatus, "_Comm2_");
                // Inching
                RegistVarWatcher("sic.Busy", this.ChangeBusyStatus, "_Comm2_");
                // 停止
                RegistVarWatcher("stp.Deceleration", this.StopDeceleration, "_Comm2_");
                // stp.Busy moves the page into and out of Stopping. Each handler runs once as it
                // is registered, so these last registrations run last and can override the button
                // state set by the power-status watch registered first.
                RegistVarWatcher("stp.Busy", this.ChangeStopEnable, "_Comm2_");
                // stp.Done and stp.Error share OnStopDone, so either one becoming true clears
                // stp.Execute.
                RegistVarWatcher("stp.Done", this.OnStopDone, "_Comm2_");
                RegistVarWatcher("stp.Error", this.OnStopDone, "_Comm2_");
            }

            // Release watches when log-out
            private void ReleaseWatches()
            {
                // The null and count checks make repeated calls harmless; clearing the list lets
                // CreateWatches build a fresh set on the next login.
                if (this.ovrs != null && this.ovrs.Count > 0)
                {
                    foreach (IOnlineVarRef ovr in this.ovrs)
                    {
                        ovr.Release();
                    }
                    this.ovrs.Clear();
                }
            }

            // Wather registration
            private void RegistVarWatcher(string parName, OnlineVarRefEventHandler chgEventHandler, string strDriveSuffix = "")
            {
                // Only whether strDriveSuffix is empty matters: empty addresses the variable
                // directly under the device name, non-empty under Commissioning.InstancePath of
                // that name; the suffix text itself is not used.
                IDeviceObject device = Editor.GetDevice(false);
                Guid appId = Editor.GetAppGuid();
                if (device == null || appId == Guid.Empty)
                {
                    return;
                }
                else
                {
                    IOnlineVarRef watch = null;

                    // observe for Positioning FB Busy
                    watch = CommissioningPage.MakeOnlineVarRef(appId, string.IsNullOrEmpty(strDriveSuffix) ? device.MetaObject.Name : Commissioning.InstancePath(device.MetaObject.Name), parName, chgEventHandler);
                    // A null watch, whose failure MakeOnlineVarRef already reported, is not kept,
                    // so ovrs holds only watches that ReleaseWatches must release.
                    if (watch != null)
                    {
                        this.ovrs.Add(watch);
                    }
                }
            }

            // Change Watcher State
            // (I want to stop watcher when Device Page is Hidden, but state is not go to Hidden.)
            private void UpdateWatchState(bool bIsHidden)
            {
                // Hidden or logged out: watches are paused, not released, so showing the page
                // again resumes the same set.
                if (bIsHidden || !this.appStateWatcher.IsLoggedIn())
                {
                    this.SuspendWatches();
                }
                else
                {
                    // Create watch
                    if (this.ovrs.Count <= 0)
                    {
                        // Watches are only created for the application whose name contains this
                        // marker, the same test OnAfterLogin uses; for any other application ovrs
                        // stays empty and ResumeWatches has nothing to do.
                        string strApplicationName = SystemInstances.LanguageModelMgr.GetApplicationNameByGuid(this.Editor1.GetAppGuid());
                        if (strApplicationName != null &&
                            strApplicationName.Contains("HiddenOnlineConfigModeApp"))
                        {
                            this.CreateWatches();
                        }
                    }
                    this.ResumeWatches();
                }
            }

            // Grid & Button
            private void EnableUpdate(Status status)
            {
                // PowerOFF and PowerON set every control. The motion states Homing, Joging,
                // Inching and Stopping leave the power buttons as they were, and InchMouseDown
                // also leaves the inch buttons untouched, so the earlier state still shows for
                // those controls.
                if (status == Status.PowerOFF)
                {
                    // power status
                    this.powerONBtn.Enabled = true;
                    this.powerONBtn.BackgroundImage = Resources.SERVO_ON;

                    // power OFF button
                    this.powerOFFBtn.Enabled = false;
                    this.powerOFFBtn.BackgroundImage = Resources.SERVO_OFF_DIS;

                    // home button
                    this.homeBtn.Enabled = false;
                    this.homeBtn.BackgroundImage = Resources.RTN_ORG_DIS;

                    // inch button
                    this.btnStop.Enabled = false;
                    this.btnStop.BackgroundImage = Resources.STOP_DIS;

                    // The stop deceleration field stays editable in every state except Stopping.
                    this.tbStopDeceleration.Enabled = true;

                    this.bInchPos.Enabled = false;
                    this.bInchPos.BackgroundImage = Resources.INCH_POSITIVE_DIS;

                    this.bInchNeg.Enabled = false;
                    this.bInchNeg.BackgroundImage = Resources.INCH_NEGAITIVE_DIS;

                    // Parameter Enable
                    this.tbDistance.Enabled = true;
                    this.tbVelocity.Enabled = true;
                    this.tbAcceleration.Enabled = true;
                    this.tbDeceleration.Enabled = true;
                    this.tbJerk.Enabled = true;

                    // error io button.
                    this.errClearBtn.Enabled = true;
                    this.allErrClearBtn.Enabled = true;
                }
                else if (status == Status.PowerON)
                {
                    // power status
                    this.powerONBtn.Enabled = false;
                    // Power on shows the ON button pressed and disabled, while OFF, home and both
                    // inch buttons become available.
                    this.powerONBtn.BackgroundImage = Resources.SERVO_ON_PRS_GR;

                    // power OFF button
                    this.powerOFFBtn.Enabled = true;
                    this.powerOFFBtn.BackgroundImage = Resources.SERVO_OFF;

                    // home button
                    this.homeBtn.Enabled = true;
                    this.homeBtn.BackgroundImage = Resources.RTN_ORG;

                    // inch button
                    this.btnStop.Enabled = false;
                    this.btnStop.BackgroundImage = Resources.STOP_DIS;

                    this.tbStopDeceleration.Enabled = true;

                    this.bInchPos.Enabled = true;
                    this.bInchPos.BackgroundImage = Resources.INCH_POSITIVE;

                    this.bInchNeg.Enabled = true;
                    this.bInchNeg.BackgroundImage = Resources.INCH_NEGAITIVE;

                    // Parameter Enable
                    this.tbDistance.Enabled = true;
                    this.tbVelocity.Enabled = true;
                    this.tbAcceleration.Enabled = true;
                    this.tbDeceleration.Enabled = true;
                    this.tbJerk.Enabled = true;

                    // error io button.
                    this.errClearBtn.Enabled = true;
                    this.allErrClearBtn.Enabled = true;
                }
                // Homing
                else if (status == Status.Homing)
                {
                    // home button
                    this.homeBtn.Enabled = false;
                    // During homing the home button shows its pressed image; among home, stop and
                    // inch, only stop stays enabled, and parameters and error clear are locked.
                    this.homeBtn.BackgroundImage = Resources.RTN_ORG_PRS_GR;

                    // inch button
                    this.btnStop.Enabled = true;
                    this.btnStop.BackgroundImage = Resources.STOP_ENA;

                    this.tbStopDeceleration.Enabled = true;

                    this.bInchPos.Enabled = false;
                    this.bInchPos.BackgroundImage = Resources.INCH_POSITIVE_DIS;

                    this.bInchNeg.Enabled = false;
                    this.bInchNeg.BackgroundImage = Resources.INCH_NEGAITIVE_DIS;

                    // Parameter Disable
                    this.tbDistance.Enabled = false;
                    this.tbVelocity.Enabled = false;
                    this.tbAcceleration.Enabled = false;
                    this.tbDeceleration.Enabled = false;
                    this.tbJerk.Enabled = false;

                    // error io button.
                    this.errClearBtn.Enabled = false;
                    this.allErrClearBtn.Enabled = false;
                }
                else if (status == Status.Joging)
                {
                    // home button
                    this.homeBtn.Enabled = false;
                    this.homeBtn.BackgroundImage = Resources.RTN_ORG_DIS;

                    // inch button
                    this.btnStop.Enabled = true;
                    this.btnStop.BackgroundImage = Resources.STOP_ENA;

                    this.tbStopDeceleration.Enabled = true;

                    this.bInchPos.Enabled = false;
                    this.bInchPos.BackgroundImage = Resources.INCH_POSITIVE_DIS;

                    this.bInchNeg.Enabled = false;
                    this.bInchNeg.BackgroundImage = Resources.INCH_NEGAITIVE_DIS;

                    // Parameter Disable
                    this.tbDistance.Enabled = false;
                    this.tbVelocity.Enabled = false;
                    this.tbAcceleration.Enabled = false;
                    this.tbDeceleration.Enabled = false;
                    this.tbJerk.Enabled = false;

                    // error io button.
                    this.errClearBtn.Enabled = false;
                    this.allErrClearBtn.Enabled = false;
                }
                else if (status == Status.Inching)
                {
                    // home button
                    this.homeBtn.Enabled = false;
                    this.homeBtn.BackgroundImage = Resources.RTN_ORG_DIS;

                    // inch button
                    this.btnStop.Enabled = true;
                    this.btnStop.BackgroundImage = Resources.STOP_ENA;

                    this.tbStopDeceleration.Enabled = true;

                    this.bInchPos.Enabled = false;
                    this.bInchPos.BackgroundImage = Resources.INCH_POSITIVE_DIS;

                    this.bInchNeg.Enabled = false;
                    this.bInchNeg.BackgroundImage = Resources.INCH_NEGAITIVE_DIS;

                    // Parameter Disable
                    this.tbDistance.Enabled = false;
                    this.tbVelocity.Enabled = false;
                    this.tbAcceleration.Enabled = false;
                    this.tbDeceleration.Enabled = false;
                    this.tbJerk.Enabled = false;

                    // error io button.
                    this.errClearBtn.Enabled = false;
                    this.allErrClearBtn.Enabled = false;
                }
                // Mouse Down
                else if (status == Status.InchMouseDown)
                {
                    // home button
                    this.homeBtn.Enabled = true;
                    // While an inch button is held, home and error clear stay enabled and the inch
                    // buttons keep their current images, while the inch parameters are locked.
                    this.homeBtn.BackgroundImage = Resources.RTN_ORG;

                    // inch button
                    this.btnStop.Enabled = true;
                    this.btnStop.BackgroundImage = Resources.STOP_ENA;

                    this.tbStopDeceleration.Enabled = true;

                    // Parameter Disable
                    this.tbDistance.Enabled = false;
                    this.tbVelocity.Enabled = false;
                    this.tbAcceleration.Enabled = false;
                    this.tbDeceleration.Enabled = false;
                    this.tbJerk.Enabled = false;

                    // error io button.
                    this.errClearBtn.Enabled = true;
                    this.allErrClearBtn.Enabled = true;
                }
                else if (status == Status.Stopping)
                {
                    // home button
                    this.homeBtn.Enabled = false;
                    this.homeBtn.BackgroundImage = Resources.RTN_ORG_DIS;

                    // inch button
                    this.btnStop.Enabled = false;
                    // Stopping shows the stop button pressed and disabled and locks every
                    // parameter field, including the stop deceleration.
                    this.btnStop.BackgroundImage = Resources.STOP_ENA_PRS_GR;

                    this.tbStopDeceleration.Enabled = false;

                    this.bInchPos.Enabled = false;
                    this.bInchPos.BackgroundImage = Resources.INCH_POSITIVE_DIS;

                    this.bInchNeg.Enabled = false;
                    this.bInchNeg.BackgroundImage = Resources.INCH_NEGAITIVE_DIS;

                    // Parameter Disable
                    this.tbDistance.Enabled = false;
                    this.tbVelocity.Enabled = false;
                    this.tbAcceleration.Enabled = false;
                    this.tbDeceleration.Enabled = false;
                    this.tbJerk.Enabled = false;

                    // error io button.
                    this.errClearBtn.Enabled = false;
                    this.allErrClearBtn.Enabled = false;
                }
            }

        #endregion

        #region Event Handler

            //On when servo state is ON
            private void OnPowerStatusChanged(IOnlineVarRef varRef)
            {
                // Updates are ignored while the watch is not Ok or a write is pending. The text
                // written below is the power state that OnHomeExecuteClear, ChangeBusyStatus,
                // ChangeStopEnable and OnStopDone compare against, so it must stay exactly "On" or
                // "Off".
                if (varRef.State != VarRefState.Ok || varRef.PreparedValue != null)
                {
                    // invlaid state or value.
                }
                else if ((bool)varRef.Value)
                {
                    this.powerStsTxt.Text = "On";
                    this.EnableUpdate(Status.PowerON);
                    // Each power-on clears the homing, reset, stop and inch inputs, so no command
                    // from before stays set.
                    this.ResetFBExecuteParameter();
                }
                else
                {
                    this.powerStsTxt.Text = "Off";
                    this.EnableUpdate(Status.PowerOFF);
                }
            }

            // Reset the execute inputs of the function blocks
            private void ResetFBExecuteParameter()
            {
                Guid appId = this.Editor1.GetAppGuid();
                IDeviceObject device = this.Editor1.GetDevice(false);
                // Each WriteValue call opens and releases its own watch, so these are five
                // separate writes under the device's instance path.
                if (device.MetaObject != null && appId != Guid.Empty)
                {
                    string instPath = Commissioning.InstancePath(device.MetaObject.Name);
                    CommissioningPage.WriteValue("pch.Execute", appId, instPath, false);
                    CommissioningPage.WriteValue("rst.Execute", appId, instPath, false);
                    CommissioningPage.WriteValue("stp.Execute", appId, instPath, false);
                    CommissioningPage.WriteValue("sic.InchForward", appId, instPath, false);
                    CommissioningPage.WriteValue("sic.InchBackward", appId, instPath, false);
                }
            }


            // On when refleshing  information of communication status
            private void OnCommStatusChanged(IOnlineVarRef varRef)
            {
                if (varRef.State != VarRefState.Ok || varRef.PreparedValue != null)
                {
                    // invlaid state or value.
                }
                else
                {
                    // Only a boxed UInt16 is translated; any other type leaves the previous text
                    // unchanged.
                    Type type = ((object)varRef.Value).GetType();
                    if (type != typeof(UInt16))
                    {
                        return;
                    }

                    this.commStsTxt.Text = CommissioningPage.TranslateCommunicationState((UInt16)varRef.Value);
                }
            }

            // On when refleshing position set information
            private void OnSetPosChanged(IOnlineVarRef varRef)
            {
                // Each of these grid handlers maps one watched variable to one cell chosen by Row
                // and Colmn.
                this.SetGridCellRealValue(Row.Position, Colmn.SetValue, varRef);
            }

            // On when refleshing position Act information
            private void OnActPosChanged(IOnlineVarRef varRef)
            {
                this.SetGridCellRealValue(Row.Position, Colmn.ActualValue, varRef);
            }

            // On when refleshing Velocity  information
            private void OnSetVelChanged(IOnlineVarRef varRef)
            {
                this.SetGridCellRealValue(Row.Velocity, Colmn.SetValue, varRef);
            }

            // On when refleshing Velocity Act information
            private void OnActVelChanged(IOnlineVarRef varRef)
            {
                this.SetGridCellRealValue(Row.Velocity, Colmn.ActualValue, varRef);
            }

            // On when refleshing Acceleration information
            private void OnSetAccChanged(IOnlineVarRef varRef)
            {
                this.SetGridCellRealValue(Row.Accel, Colmn.SetValue, varRef);
            }

            // On when refleshing Acceleration Act information
            private void OnActAccChanged(IOnlineVarRef varRef)
            {
                this.SetGridCellRealValue(Row.Accel, Colmn.ActualValue, varRef);
            }

            // On when refleshing Torque information
            private void OnSetTorqueChanged(IOnlineVarRef varRef)
            {
                this.SetGridCellRealValue(Row.Torque, Colmn.SetValue, varRef);
            }

            // On when refleshing Torque Act information
            private void OnActTorqueChanged(IOnlineVarRef varRef)
            {
                this.SetGridCellRealValue(Row.Torque, Colmn.ActualValue, varRef);
            }

            //-----------------------
            // Update inch textfields.
            //-----------------------
            // On when distance value change
            private void OnInchDistance(IOnlineVarRef varRef)
            {
                // The inch handlers copy controller values into the NumericUpDown fields through
                // SetMonitorValueIntoTextbox, which keeps the copy from being written back.
                this.SetMonitorValueIntoTextbox(this.tbDistance, varRef);
            }

            // On when velocity value change
            private void OnInchVelocity(IOnlineVarRef varRef)
            {
                this.SetMonitorValueIntoTextbox(this.tbVelocity, varRef);
            }

            // On when acceleration value change
            private void OnInchAcceleration(IOnlineVarRef varRef)
            {
                this.SetMonitorValueIntoTextbox(this.tbAcceleration, varRef);
            }

            // On when  deceleration value change
            private void OnInchDeceleration(IOnlineVarRef varRef)
            {
                this.SetMonitorValueIntoTextbox(this.tbDeceleration, varRef);
            }

            // On when jerk value change
            private void OnInchJerk(IOnlineVarRef varRef)
            {
                this.SetMonitorValueIntoTextbox(this.tbJerk, varRef);
            }

            // On when Drive StateError detected
            private void OnDriveInterfaceErrorChanged(IOnlineVarRef varRef)
            {
                if (varRef.State != VarRefState.Ok || varRef.PreparedValue != null)
                {
                    // invlaid state or value.
                }
                else
                {
                    // The id and the detail text arrive through separate watches; each handler
                    // stores its half and refreshes with both, so the grid shows the latest id
                    // with the latest detail, and the other half is null until its first update.
                    this.idDriveErr = ((object)varRef.Value).ToString();
                    this.dgErrView.RefreshDriverError(this.idDriveErr, this.strDriveErr);
                }
            }

            // On when Drive Detail Error detected
            private void OnDriveInterfaceErrorStrChanged(IOnlineVarRef varRef)
            {
                if (varRef.State != VarRefState.Ok || varRef.PreparedValue != null)
                {
                    // invlaid state or value.
                }
                else
                {
                    // Counterpart of the id handler: the detail is stored and shown with the last
                    // known id.
                    this.strDriveErr = ((object)varRef.Value).ToString();
                    this.dgErrView.RefreshDriverError(this.idDriveErr, this.strDriveErr);
                }
            }

            // On when Position FB error
            private void OnPosErrorChanged(IOnlineVarRef varRef)
            {
                if (varRef.State != VarRefState.Ok || varRef.PreparedValue != null)
                {
                    // invlaid state or value.
                }
                else
                {
                    // A false BError clears the text; any other value, including true, is shown
                    // through ToString, e.g. true shows as "True".
                    if (varRef.Value.GetType() == typeof(bool) && (bool)varRef.Value == false)
                    {
                        // No position error
                        this.strPosErr = string.Empty;
                    }
                    else
                    {
                        // Position error present
                        this.strPosErr = ((object)varRef.Value).ToString();
                    }
                    // Refreshed together with the last error id stored by OnErrorIDChanged, which
                    // in turn passes this text, so the two values are shown as a pair.
                    this.dgErrView.RefreshDwError(this.idPosErr, this.strPosErr);
                }
            }

            // On when Position Error ID
            private void OnErrorIDChanged(IOnlineVarRef varRef)
            {
                if (varRef.State != VarRefState.Ok || varRef.PreparedValue != null)
                {
                    // invlaid state or value.
                }
                else
                {
                    // Position Error ID
                    this.idPosErr = (uint)varRef.Value;
                    // The cast unboxes to uint, so the watched value has to arrive as a boxed
                    // 32-bit unsigned integer.
                    this.dgErrView.RefreshDwError(this.idPosErr, this.strPosErr);
                }
            }

            // On when Fbe FB Error
            private void OnFBErrorChanged(IOnlineVarRef varRef)
            {
                if (varRef.State != VarRefState.Ok || varRef.PreparedValue != null)
                {
                    // invlaid state or value.
                }
                else
                {
                    // The list is rebuilt on every valid change; if the value is not an array it
                    // stays empty and the grid keeps its previous content.
                    this.fbeErrorList.Clear();
                    object obj = varRef.Value;

                    if (obj != null && obj is object[])
                    {
                        object[] objs = (object[])obj;
                        for (int i = 0; i < objs.Length; i++)
                        {
                            FbeFBError fbeData = new FbeFBError();

                            // Each element is itself an array: index 0 is the error id text,
                            // trimmed, and index 3 the timestamp, turned into a string and parsed
                            // as ulong so an integer of any width parses.
                            object[] objError = (object[])objs[i];

                            fbeData.WID = ((string)objError[0]).Trim();
                            fbeData.Timestamp = ulong.Parse(objError[3] + string.Empty);
                            this.fbeErrorList.Add(fbeData);
                        }

                        // error info display grid update for error occurrence 
                        this.dgErrView.RefreshFBError(this.fbeErrorList);
                    }
                }
            }

            // On when Error Clear Done
            private void OnErrClearDone(IOnlineVarRef varRef)
            {
                // rst.Done and rst.Error both end a reset: once either reads true, rst.Execute is
                // written false and the clear buttons that the click handlers disabled are enabled
                // again.
                Guid appId = Editor.GetAppGuid();

                if (appId != Guid.Empty)
                {
                    if (varRef.State == VarRefState.Ok && varRef.PreparedValue == null && (bool)varRef.Value)
                    {
                        IDeviceObject device = this.Editor.GetDevice(false);
                        if (device != null)
                        {
                            CommissioningPage.WriteValue("rst.Execute", appId, Commissioning.InstancePath(device.MetaObject.Name), false);
                            this.errClearBtn.Enabled = true;
                            this.allErrClearBtn.Enabled = true;
                        }
                    }
                }
            }

            // On when Stopping operation Deceleration value has changed. 
            private void StopDeceleration(IOnlineVarRef varRef)
            {
                // Same guarded copy as SetMonitorValueIntoTextbox, for the stop deceleration
                // field; the flag makes the instance WriteValue reject writes during the copy.
                if (varRef.State == VarRefState.Ok && varRef.PreparedValue == null && !this.isUpdateTextFields)
                {
                    // TextChanged event may occur
                    this.isUpdateTextFields = true;
                    try
                    {
                        string s;
                        CommissioningPage.GetIECRealText(varRef.Value, out s);
                        this.tbStopDeceleration.Text = s;
                    }
                    catch
                    {
                    }
                    finally
                    {
                        this.isUpdateTextFields = false;
                    }
                }
            }

            // On when Homing Execute clear.
            private void OnHomeExecuteClear(IOnlineVarRef varRef)
            {
                // Only acts while the power text reads "On"; pch.Done, pch.Error or
                // pch.CommandAborted becoming true ends homing by writing pch.Execute false and
                // restoring the PowerON buttons.
                if (this.powerStsTxt.Text.Equals("On"))
                {
                    Guid appId = Editor.GetAppGuid();

                    if (appId != Guid.Empty)
                    {
                        if (varRef.State == VarRefState.Ok && varRef.PreparedValue == null && (bool)varRef.Value)
                        {
                            IDeviceObject device = this.Editor.GetDevice(false);
                            if (device != null)
                            {
                                CommissioningPage.WriteValue("pch.Execute", appId, Commissioning.InstancePath(device.MetaObject.Name), false);
                                this.EnableUpdate(Status.PowerON);
                            }
                        }
                    }
                }
            }

            // when start the operation
            private void ChangeBusyStatus(IOnlineVarRef varRef)
            {
                // Ignored while power is "Off", the watch is not Ok or a write is pending. One
                // handler serves three Busy variables and tells them apart by the end of the
                // watch's expression text.
                if (this.powerStsTxt.Text.Equals("Off") || varRef.State != VarRefState.Ok || varRef.PreparedValue != null)
                {
                    System.Diagnostics.Debug.WriteLine("ChangeBusyStatus: " + varRef?.ToString() + " " + varRef.State.ToString());
                }
                else if ((bool)varRef.Value)
                {
                    // Busy true picks the state from the suffix: pch.Busy gives Homing, mjg.Busy
                    // gives Joging, and sic.Busy gives InchMouseDown rather than Inching, so home
                    // and error clear stay enabled.
                    if (((IExpression)varRef.Expression).ToString().EndsWith("pch.Busy"))
                    {
                        // Homing
                        EnableUpdate(Status.Homing);
                    }
                    else if (((IExpression)varRef.Expression).ToString().EndsWith("mjg.Busy"))
                    {
                        // Jog
                        EnableUpdate(Status.Joging);
                    }
                    else if (((IExpression)varRef.Expression).ToString().EndsWith("sic.Busy"))
                    {
                        // Inch
                        EnableUpdate(Status.InchMouseDown);
                    }
                }
                else
                {
                    // Busy false returns to PowerON for all three; only the homing block also has
                    // pch.Execute written false, as OnHomeExecuteClear does.
                    if (!((IExpression)varRef.Expression).ToString().EndsWith("sic.Busy"))
                    {
                        this.EnableUpdate(Status.PowerON);

                        if (((IExpression)varRef.Expression).ToString().EndsWith("pch.Busy"))
                        {
                            Guid appId = this.Editor.GetAppGuid();
                            if (appId != Guid.Empty)
                            {
                                if (varRef.State == VarRefState.Ok && varRef.PreparedValue == null)
                                {
                                    IDeviceObject device = this.Editor.GetDevice(false);
                                    if (device != null)
                                    {
                                        CommissioningPage.WriteValue("pch.Execute", appId, Commissioning.InstancePath(device.MetaObject.Name), false);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Invch : Mouse Down
                        this.EnableUpdate(Status.PowerON);
                    }
                }
            }

            // Change Stopping Button Enable
            private void ChangeStopEnable(IOnlineVarRef varRef)
            {
                // stp.Busy true puts the page in Stopping and false returns it to PowerON. Unlike
                // the other power checks this one tests for "not Off" rather than "On", so it also
                // acts when the power text is neither.
                if (!this.powerStsTxt.Text.Equals("Off") && varRef.State == VarRefState.Ok && varRef.PreparedValue == null)
                {
                    if ((bool)varRef.Value)
                    {
                        this.EnableUpdate(Status.Stopping);
                    }
                    else
                    {
                        this.EnableUpdate(Status.PowerON);
                    }
                }
            }


            // On when Excute Stopping is Done..
            private void OnStopDone(IOnlineVarRef varRef)
            {
                // stp.Done or stp.Error becoming true while powered on writes stp.Execute, set by
                // BtnStopClick, back to false and restores the PowerON buttons.
                if (this.powerStsTxt.Text.Equals("On"))
                {
                    Guid appId = this.Editor.GetAppGuid();

                    if (appId != Guid.Empty)
                    {
                        if (varRef.State == VarRefState.Ok && varRef.PreparedValue == null && (bool)varRef.Value)
                        {
                            IDeviceObject device = this.Editor.GetDevice(false);
                            if (device != null)
                            {
                                CommissioningPage.WriteValue("stp.Execute", appId, Commissioning.InstancePath(device.MetaObject.Name), false);
                                this.EnableUpdate(Status.PowerON);
                            }
                        }
                    }
                }
            }

            // Switch between online display and offline label
            private void SetVisibility(bool visible)
            {
                // The three group boxes and the offline label always take opposite values, so only
                // one of the two layouts is visible.
                this.driveGroupBox.Visible = visible;
                this.powGroup.Visible = visible;
                this.errStsGroupBox.Visible = visible;
                this.lblForOffline.Visible = !visible;
            }

        #endregion



        #region Grid Init

            // Init Grid
            private void InitializeGrid()
            {
                // Create Table Title
                DataColumn col2 = new DataColumn(CommonResources.Variable, typeof(System.String));
                // Three string columns are added in Colmn order; values are stored as preformatted
                // text, which SetGridCellRealValue writes.
                this.dataTable.Columns.Add(col2);
                // Set value（setting value)
                col2 = new DataColumn(CommonResources.SetValue, typeof(System.String));
                this.dataTable.Columns.Add(col2);
                // Actual value
                col2 = new DataColumn(CommonResources.ActValue, typeof(System.String));
                this.dataTable.Columns.Add(col2);
                // Create Table Rows.

                // Position
                DataRow row = dataTable.NewRow();
                row[0] = CommonResources.Position;
                // Rows are added in Row order with their titles in column 0; the index-based
                // writes elsewhere depend on this order.
                dataTable.Rows.Add(row);

                // Velocity
                row = dataTable.NewRow();
                row[0] = CommonResources.Velocity;
                dataTable.Rows.Add(row);

                // Acceleration
                row = dataTable.NewRow();
                row[0] = CommonResources.Acceleration;
                dataTable.Rows.Add(row);

                // Torque
                row = dataTable.NewRow();
                row[0] = CommonResources.Torque;
                // Only the actual torque is watched in CreateWatches, so the torque row's
                // set-value cell is filled with a dash at the end of this method instead.
                dataTable.Rows.Add(row);


                // Bind to grid
                this.dgvMonitor.DataSource = this.dataTable;

                // Setting

                // Value row(right alignment)
                this.dgvMonitor.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.dgvMonitor.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                // Column Width
                this.dgvMonitor.Columns[0].Width = 100;
                this.dgvMonitor.Columns[1].Width = 100;
                this.dgvMonitor.Columns[2].Width = 100;

                // Cannot sort
                this.dgvMonitor.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                // Headers cannot be clicked to sort, so the fixed row order stays on screen.
                this.dgvMonitor.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                this.dgvMonitor.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;

                // Set disabled initially
                ((DataTable)this.dgvMonitor.DataSource).Rows[3][1] = "-              ";
            }

        #endregion


        #region App Login/Logout

            // On when Login
            private void OnAfterLogin(object sender, EventArgs e)
            {
                // Only the application whose name contains "HiddenOnlineConfigModeApp" gets
                // watches and the full layout; any other application, or no name, keeps the
                // offline label.
                string strApplicationName = SystemInstances.LanguageModelMgr.GetApplicationNameByGuid(this.Editor1.GetAppGuid());
                if (strApplicationName != null &&
                    strApplicationName.Contains("HiddenOnlineConfigModeApp"))
                {
                    this.isUpdateTextFields = true;
                    this.isUpdateTextFields = false;
                    // CreateWatches runs before the layout is shown, and registration calls each
                    // handler once, so the fields already hold current values when they appear.
                    this.CreateWatches();
                    this.SetVisibility(true);
                }
                else
                {
                    this.SetVisibility(false);
                }

            }

            // On Before Logout
            private void OnAfterLogout(object sender, EventArgs e)
            {
                // The layout is hidden before the watches are released; ReleaseWatches empties
                // ovrs so the next login can create a fresh set.
                SetVisibility(false);
                this.ReleaseWatches();
            }


        #endregion


        #region Parameter Edit(When textbox value change )

            // Stopping Deceleration
            private void StopDecelerationValidating(object sender, CancelEventArgs e)
            {
                // The Validating handlers write the field's decimal value when the user leaves the
                // field, with paramID 0; an unparseable value cancels the event and keeps focus in
                // the field.
                WriteParamReal("stp.Deceleration", this.tbStopDeceleration.Value.ToString(), 0, e);
            }

            // Distance is Changed.
            private void DistanceValidating(object sender, CancelEventArgs e)
            {
                // Each field writes to the sic block variable whose value its OnInch handler
                // copies back into the field.
                WriteParamReal("sic.Distance", this.tbDistance.Value.ToString(), 0, e);
            }

            // Velocity is changed.
            private void VelocityValidating(object sender, CancelEventArgs e)
            {
                WriteParamReal("sic.Velocity", this.tbVelocity.Value.ToString(), 0, e);
            }

            // Acceleration is Changed.
            private void AccelerationValidating(object sender, CancelEventArgs e)
            {
                WriteParamReal("sic.Acceleration", this.tbAcceleration.Value.ToString(), 0, e);
            }

            // Deceleration is changed.
            private void DecelerationValidating(object sender, CancelEventArgs e)
            {
                WriteParamReal("sic.Deceleration", this.tbDeceleration.Value.ToString(), 0, e);
            }

            // Jerk is changed.
            private void JerkValidating(object sender, CancelEventArgs e)
            {
                WriteParamReal("sic.Jerk", this.tbJerk.Value.ToString(), 0, e);
            }

        #endregion

        #region Mouse Action (Button)


            // Inching positive lost focus
            private void InchPosLostFocus(object sender, EventArgs e)
            {
                // Leaving the button releases inching: InchForward is written false as on mouse
                // up, but only if the button is enabled.
                if (this.bInchPos.Enabled)
                {
                    Guid appId = this.Editor1.GetAppGuid();

                    if (appId != Guid.Empty)
                    {
                        IDeviceObject device = this.editor.GetDevice(false);
                        if (device != null)
                        {
                            CommissioningPage.WriteValue("sic.InchForward", appId, Commissioning.InstancePath(device.MetaObject.Name), false);
                            this.bInchPos.BackgroundImage = Resources.INCH_POSITIVE;

                            // A one-shot read of sic.Busy after the release: if the block is still
                            // running, the page switches to Inching, which disables the inch
                            // buttons until ChangeBusyStatus sees Busy fall.
                            object value = CommissioningPage.GetOnlineVlue(appId, Commissioning.InstancePath(device.MetaObject.Name), "sic.Busy");
                            if (value != null && (bool)value)
                            {
                                EnableUpdate(Status.Inching);
                            }
                        }
                    }
                }
            }

            // Inching Positive : Mouse Down
            private void InchPosMouseDown(object sender, MouseEventArgs e)
            {
                Guid appId = this.Editor1.GetAppGuid();

                if (appId != Guid.Empty)
                {
                    IDeviceObject device = this.editor.GetDevice(false);
                    if (device != null)
                    {
                        // The forward input stays true until mouse up or focus loss writes it
                        // false; the button shows its pressed image meanwhile.
                        CommissioningPage.WriteValue("sic.InchForward", appId, Commissioning.InstancePath(device.MetaObject.Name), true);
                        this.bInchPos.BackgroundImage = Resources.INCH_POSITIVE_PRS_GR;
                    }
                }
            }

            // Inching Positive : Mouse Up
            private void InchPosMouseUp(object sender, MouseEventArgs e)
            {
                Guid appId = this.Editor1.GetAppGuid();

                if (appId != Guid.Empty)
                {
                    IDeviceObject device = this.editor.GetDevice(false);
                    if (device != null)
                    {
                        // Same release sequence as InchPosLostFocus, without its Enabled check.
                        CommissioningPage.WriteValue("sic.InchForward", appId, Commissioning.InstancePath(device.MetaObject.Name), false);
                        this.bInchPos.BackgroundImage = Resources.INCH_POSITIVE;

                        object value = CommissioningPage.GetOnlineVlue(appId, Commissioning.InstancePath(device.MetaObject.Name), "sic.Busy");

                        if (value != null && (bool)value)
                        {
                            EnableUpdate(Status.Inching);
                        }
                    }
                }
            }

            // Inc lost focus
            private void InchNegLostFocus(object sender, EventArgs e)
            {
                if (this.bInchNeg.Enabled)
                {
                    Guid appId = this.Editor1.GetAppGuid();

                    if (appId != Guid.Empty)
                    {
                        IDeviceObject device = this.editor.GetDevice(false);
                        if (device != null)
                        {
                            // Backward counterpart of InchPosLostFocus, using InchBackward.
                            CommissioningPage.WriteValue("sic.InchBackward", appId, Commissioning.InstancePath(device.MetaObject.Name), false);
                            this.bInchNeg.BackgroundImage = Resources.INCH_NEGAITIVE;

                            object value = CommissioningPage.GetOnlineVlue(appId, Commissioning.InstancePath(device.MetaObject.Name), "sic.Busy");
                            if (value != null && (bool)value)
                            {
                                EnableUpdate(Status.Inching);
                            }
                        }
                    }
                }
            }

            // Inching Negative : MouseDown
            private void InchNegMouseDown(object sender, MouseEventArgs e)
            {
                Guid appId = this.Editor1.GetAppGuid();

                if (appId != Guid.Empty)
                {
                    IDeviceObject device = this.editor.GetDevice(false);
                    if (device != null)
                    {
                        // Backward counterpart of InchPosMouseDown; InchBackward stays true until
                        // mouse up or focus loss.
                        CommissioningPage.WriteValue("sic.InchBackward", appId, Commissioning.InstancePath(device.MetaObject.Name), true);
                        this.bInchNeg.BackgroundImage = Resources.INCH_NEGAITIVE_PRS_GR;
                    }
                }
            }

            // Inching Negative : MouseUp
            private void InchNegMouseUp(object sender, MouseEventArgs e)
            {
                Guid appId = this.Editor1.GetAppGuid();

                if (appId != Guid.Empty)
                {
                    IDeviceObject device = this.editor.GetDevice(false);
                    if (device != null)
                    {
                        // Backward counterpart of InchPosMouseUp; a block still busy after release
                        // switches the page to Inching.
                        CommissioningPage.WriteValue("sic.InchBackward", appId, Commissioning.InstancePath(device.MetaObject.Name), false);
                        this.bInchNeg.BackgroundImage = Resources.INCH_NEGAITIVE;

                        object value = CommissioningPage.GetOnlineVlue(appId, Commissioning.InstancePath(device.MetaObject.Name), "sic.Busy");
                        if (value != null && (bool)value)
                        {
                            EnableUpdate(Status.Inching);
                        }
                    }
                }
            }

            // Power Controle Button
            private void PowerOnBtnClick(object sender, EventArgs e)
            {
                // Get application ID of device
                Guid gd = this.Editor1.GetAppGuid();

                // Get device object
                IDeviceObject idev = this.Editor1.GetDevice(false);
                // Only the request is written; the "On" text and button states change later
                // through the pwr.Status watch in OnPowerStatusChanged.
                if (idev != null)
                {
                    // Write Value.
                    CommissioningPage.WriteValue("pwr.bRegulatorOn", gd, Commissioning.InstancePath(idev.MetaObject.Name), true);
                }
            }

            // Power Off
            private void PowerOffBtnClick(object sender, EventArgs e)
            {
                // Get application ID of device
                Guid gd = this.Editor1.GetAppGuid();

                // Get device object
                IDeviceObject idev = this.Editor1.GetDevice(false);
                // Writes the same input false; the power-off layout follows from
                // OnPowerStatusChanged.
                if (idev != null)
                {
                    // Write Value.
                    CommissioningPage.WriteValue("pwr.bRegulatorOn", gd, Commissioning.InstancePath(idev.MetaObject.Name), false);
                }
            }

            // Home Button.
            private void HomeBtnClick(object sender, EventArgs e)
            {
                // Get application ID of device
                Guid gd = this.Editor1.GetAppGuid();

                // Get device object
                IDeviceObject idev = this.Editor1.GetDevice(false);
                if (idev != null)
                {
                    // The home button is disabled at once, so a second click cannot send another
                    // start before the Busy watch reports homing.
                    this.homeBtn.Enabled = false;
                    this.homeBtn.BackgroundImage = Resources.RTN_ORG_PRS_GR;

                    // Homing
                    CommissioningPage.WriteValue("pch.Execute", gd, Commissioning.InstancePath(idev.MetaObject.Name), true);
                    // If pch.Done already reads true right after the start write, homing is
                    // finished here; otherwise completion comes through OnHomeExecuteClear or
                    // ChangeBusyStatus.
                    object value = CommissioningPage.GetOnlineVlue(gd, Commissioning.InstancePath(idev.MetaObject.Name), "pch.Done");
                    if (value != null && (bool)value)
                    {
                        CommissioningPage.WriteValue("pch.Execute", gd, Commissioning.InstancePath(idev.MetaObject.Name), false);
                        EnableUpdate(Status.PowerON);
                    }
                }
            }

            // Error clear (drive)
            private void ErrClearBtnClick(object sender, EventArgs e)
            {
                // Get application ID of device
                Guid gd = this.Editor1.GetAppGuid();

                // Get device object
                IDeviceObject idev = this.Editor1.GetDevice(false);
                if (idev != null)
                {
                    // Write Value.
                    CommissioningPage.WriteValue("rst.Execute", gd, Commissioning.InstancePath(idev.MetaObject.Name), true);
                    // Both clear buttons stay disabled until OnErrClearDone sees rst.Done or
                    // rst.Error and enables them again.
                    this.errClearBtn.Enabled = false;
                    this.allErrClearBtn.Enabled = false;
                }
            }

            // all err clear
            private void AllErrClearBtnClick(object sender, EventArgs e)
            {
                // Get application ID of device
                Guid gd = this.Editor1.GetAppGuid();

                // Get device object
                IDeviceObject idev = this.Editor1.GetDevice(false);
                if (idev != null)
                {
                    // Write Value.
                    CommissioningPage.WriteValue("rst.Execute", gd, Commissioning.InstancePath(idev.MetaObject.Name), true);
                    this.errClearBtn.Enabled = false;
                    this.allErrClearBtn.Enabled = false;
                    // FbeFBError All Clear
                    this.FbeFBErrorClear();
                }
            }

            // FbeFB Error All Clear
            private void FbeFBErrorClear()
            {
                // Becomes true once any entry needs resetting; the array is written back only
                // then, so nothing is written when every entry already reads
                // "SMC_ERROR.SMC_NO_ERROR".
                bool bErrChk = false;
                // Get application ID of device
                Guid gd = this.Editor1.GetAppGuid();

                // Get device object
                IDeviceObject idev = this.Editor1.GetDevice(false);

                if (gd != Guid.Empty && idev != null)
                {
                    // FbeFBError is read under the plain device name, the same path
                    // RegistVarWatcher uses for variables registered without a suffix.
                    object value = CommissioningPage.GetOnlineVlue(gd, idev.MetaObject.Name, "FbeFBError");
                    if (value != null && value is object[])
                    {
                        object[] objs = (object[])value;

                        for (int i = 0; i < objs.Length; i++)
                        {
                            // Each entry is an array whose first element is the id text; an entry
                            // other than the no-error id gets all four fields reset in place. With
                            // three entries of which one holds an error, only that one changes and
                            // a single write sends all three.
                            object[] objErrorArray = (object[])objs[i];
                            string wid = ((string)objErrorArray[0]).Trim();

                            if (!wid.Equals("SMC_ERROR.SMC_NO_ERROR"))
                            {
                                // There exists at least value. WID No Error to clear.
                                bErrChk = true;

                                objErrorArray[0] = "SMC_ERROR.SMC_NO_ERROR";
                                objErrorArray[1] = 0;
                                objErrorArray[2] = string.Empty;
                                objErrorArray[3] = 0;

                                objs[i] = objErrorArray;
                            }
                        }

                        if (bErrChk)
                        {
                            // The whole array, unchanged entries included, is written in one call.
                            CommissioningPage.WriteValue("FbeFBError", gd, idev.MetaObject.Name, objs);
                        }
                    }
                }
            }

            // Stopping Button Click
            private void BtnStopClick(object sender, EventArgs e)
            {
                // Get application ID of device
                Guid gd = this.Editor1.GetAppGuid();

                // Get device object
                IDeviceObject idev = this.Editor1.GetDevice(false);
                if (idev != null)
                {
                    // Write Value.
                    CommissioningPage.WriteValue("stp.Execute", gd, Commissioning.InstancePath(idev.MetaObject.Name), true);
                    // The stop button stays disabled with its pressed image until OnStopDone or
                    // ChangeStopEnable restores the PowerON layout.
                    this.btnStop.Enabled = false;
                    this.btnStop.BackgroundImage = Resources.STOP_ENA_PRS_GR;
                }
            }

        #endregion


        #region IEditorPage, IVisibleEditor

            protected override void Dispose(bool disposing)
            {
                // Designer components, the online watches and the login watcher are released only
                // on a disposing call; base.Dispose runs last.
                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }

                if (disposing)
                {
                    this.ReleaseWatches();
                }

                if (disposing && this.appStateWatcher != null)
                {
                    this.appStateWatcher.Dispose();
                }
                base.Dispose(disposing);
            }

        #endregion

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommissioningPage));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tbDistance = new System.Windows.Forms.NumericUpDown();
            this.tbVelocity = new System.Windows.Forms.NumericUpDown();
            this.tbAcceleration = new System.Windows.Forms.NumericUpDown();
            this.lblDeacc = new System.Windows.Forms.Label();
            this.velocityLabel = new System.Windows.Forms.Label();
            this.lblAcc = new System.Windows.Forms.Label();
            this.lblJerk = new System.Windows.Forms.Label();
            this.tbJerk = new System.Windows.Forms.NumericUpDown();
            this.distanceLabel = new System.Windows.Forms.Label();
            this.tbDeceleration = new System.Windows.Forms.NumericUpDown();
            this.errClearBtn = new System.Windows.Forms.Button();
            this.driveGroupBox = new System.Windows.Forms.GroupBox();
            this.powerOFFBtn = new System.Windows.Forms.Button();
            this.homeRemarksLabel = new System.Windows.Forms.Label();
            this.powerLabel = new System.Windows.Forms.Label();
            this.InchGroupBox = new System.Windows.Forms.GroupBox();
            this.jerkUnitLabel = new System.Windows.Forms.Label();
            this.decUnitLabel = new System.Windows.Forms.Label();
            this.accUnitLabel = new System.Windows.Forms.Label();
            this.bInchNeg = new System.Windows.Forms.Button();
            this.backWardLabel = new System.Windows.Forms.Label();
            this.bInchPos = new System.Windows.Forms.Button();
            this.velocityUnitLabel = new System.Windows.Forms.Label();
            this.distanceUnitLabel = new System.Windows.Forms.Label();
            this.forWardLabel = new System.Windows.Forms.Label();
            this.stopGroupBox = new System.Windows.Forms.GroupBox();
            this.stopLabel = new System.Windows.Forms.Label();
            this.stopDecunitLabel = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.tbStopDeceleration = new System.Windows.Forms.NumericUpDown();
            this.stopDecelerationLabel = new System.Windows.Forms.Label();
            this.homeLabel = new System.Windows.Forms.Label();
            this.powerONBtn = new System.Windows.Forms.Button();
            this.homeBtn = new System.Windows.Forms.Button();
            this.dgvMonitor = new System.Windows.Forms.DataGridView();
            this.errStsGroupBox = new System.Windows.Forms.GroupBox();
            this.lblReset = new System.Windows.Forms.Label();
            this.allErrClearBtn = new System.Windows.Forms.Button();
            this.dgvError = new System.Windows.Forms.DataGridView();
            this.powGroup = new System.Windows.Forms.GroupBox();
            this.commStsTxt = new System.Windows.Forms.TextBox();
            this.communicationStatusLabel = new System.Windows.Forms.Label();
            this.powerStsTxt = new System.Windows.Forms.TextBox();
            this.serverOnOffLabel = new System.Windows.Forms.Label();
            this.lblForOffline = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.tbDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbVelocity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAcceleration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbJerk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDeceleration)).BeginInit();
            this.driveGroupBox.SuspendLayout();
            this.InchGroupBox.SuspendLayout();
            this.stopGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbStopDeceleration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMonitor)).BeginInit();
            this.errStsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvError)).BeginInit();
            this.powGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbDistance
            // 
            resources.ApplyResources(this.tbDistance, "tbDistance");
            this.tbDistance.Maximum = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.tbDistance.Name = "tbDistance";
            this.tbDistance.Validating += new System.ComponentModel.CancelEventHandler(this.DistanceValidating);
            // 
            // tbVelocity
            // 
            resources.ApplyResources(this.tbVelocity, "tbVelocity");
            this.tbVelocity.Maximum = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.tbVelocity.Name = "tbVelocity";
            this.tbVelocity.Validating += new System.ComponentModel.CancelEventHandler(this.VelocityValidating);
            // 
            // tbAcceleration
            // 
            resources.ApplyResources(this.tbAcceleration, "tbAcceleration");
            this.tbAcceleration.Maximum = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.tbAcceleration.Name = "tbAcceleration";
            this.tbAcceleration.Validating += new System.ComponentModel.CancelEventHandler(this.AccelerationValidating);
            // 
            // lblDeacc
            // 
            resources.ApplyResources(this.lblDeacc, "lblDeacc");
            this.lblDeacc.Name = "lblDeacc";
            // 
            // velocityLabel
            // 
            resources.ApplyResources(this.velocityLabel, "velocityLabel");
            this.velocityLabel.Name = "velocityLabel";
            // 
            // lblAcc
            // 
            resources.ApplyResources(this.lblAcc, "lblAcc");
            this.lblAcc.Name = "lblAcc";
            // 
            // lblJerk
            // 
            resources.ApplyResources(this.lblJerk, "lblJerk");
            this.lblJerk.Name = "lblJerk";
            // 
            // tbJerk
            // 
            resources.ApplyResources(this.tbJerk, "tbJerk");
            this.tbJerk.Maximum = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.tbJerk.Name = "tbJerk";
            this.tbJerk.Validating += new System.ComponentModel.CancelEventHandler(this.JerkValidating);
            // 
            // distanceLabel
            // 
            resources.ApplyResources(this.distanceLabel, "distanceLabel");
            this.distanceLabel.Name = "distanceLabel";
            // 
            // tbDeceleration
            // 
            resources.ApplyResources(this.tbDeceleration, "tbDeceleration");
            this.tbDeceleration.Maximum = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.tbDeceleration.Name = "tbDeceleration";
            this.tbDeceleration.Validating += new System.ComponentModel.CancelEventHandler(this.DecelerationValidating);
            // 
            // errClearBtn
            // 
            resources.ApplyResources(this.errClearBtn, "errClearBtn");
            this.errClearBtn.Name = "errClearBtn";
            this.errClearBtn.UseVisualStyleBackColor = true;
            this.errClearBtn.Click += new System.EventHandler(this.ErrClearBtnClick);
            // 
            // driveGroupBox
            // 
            resources.ApplyResources(this.driveGroupBox, "driveGroupBox");
            this.driveGroupBox.Controls.Add(this.powerOFFBtn);
            this.driveGroupBox.Controls.Add(this.homeRemarksLabel);
            this.driveGroupBox.Controls.Add(this.powerLabel);
            this.driveGroupBox.Controls.Add(this.InchGroupBox);
            this.driveGroupBox.Controls.Add(this.stopGroupBox);
            this.driveGroupBox.Controls.Add(this.homeLabel);
            this.driveGroupBox.Controls.Add(this.powerONBtn);
            this.driveGroupBox.Controls.Add(this.homeBtn);
            this.driveGroupBox.Name = "driveGroupBox";
            this.driveGroupBox.TabStop = false;
            // 
            // powerOFFBtn
            // 
            resources.ApplyResources(this.powerOFFBtn, "powerOFFBtn");
            this.powerOFFBtn.BackColor = System.Drawing.Color.Transparent;
            this.powerOFFBtn.BackgroundImage = global::Lorvolin.GMProgrammer.GMRTEX.Properties.Resources.SERVO_OFF_DIS;
            this.powerOFFBtn.FlatAppearance.BorderSize = 0;
            this.powerOFFBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.powerOFFBtn.Name = "powerOFFBtn";
            this.powerOFFBtn.UseVisualStyleBackColor = false;
            this.powerOFFBtn.Click += new System.EventHandler(this.PowerOffBtnClick);
            // 
            // homeRemarksLabel
            // 
            resources.ApplyResources(this.homeRemarksLabel, "homeRemarksLabel");
            this.homeRemarksLabel.Name = "homeRemarksLabel";
            // 
            // powerLabel
            // 
            resources.ApplyResources(this.powerLabel, "powerLabel");
            this.powerLabel.Name = "powerLabel";
            // 
            // InchGroupBox
            // 
            resources.ApplyResources(this.InchGroupBox, "InchGroupBox");
            this.InchGroupBox.Controls.Add(this.jerkUnitLabel);
            this.InchGroupBox.Controls.Add(this.decUnitLabel);
            this.InchGroupBox.Controls.Add(this.accUnitLabel);
            this.InchGroupBox.Controls.Add(this.bInchNeg);
            this.InchGroupBox.Controls.Add(this.backWardLabel);
            this.InchGroupBox.Controls.Add(this.bInchPos);
            this.InchGroupBox.Controls.Add(this.velocityUnitLabel);
            this.InchGroupBox.Controls.Add(this.distanceUnitLabel);
            this.InchGroupBox.Controls.Add(this.forWardLabel);
            this.InchGroupBox.Controls.Add(this.tbJerk);
            this.InchGroupBox.Controls.Add(this.lblJerk);
            this.InchGroupBox.Controls.Add(this.distanceLabel);
            this.InchGroupBox.Controls.Add(this.tbDeceleration);
            this.InchGroupBox.Controls.Add(this.tbDistance);
            this.InchGroupBox.Controls.Add(this.lblAcc);
            this.InchGroupBox.Controls.Add(this.velocityLabel);
            this.InchGroupBox.Controls.Add(this.lblDeacc);
            this.InchGroupBox.Controls.Add(this.tbVelocity);
            this.InchGroupBox.Controls.Add(this.tbAcceleration);
            this.InchGroupBox.Name = "InchGroupBox";
            this.InchGroupBox.TabStop = false;
            // 
            // jerkUnitLabel
            // 
            resources.ApplyResources(this.jerkUnitLabel, "jerkUnitLabel");
            this.jerkUnitLabel.Name = "jerkUnitLabel";
            // 
            // decUnitLabel
            // 
            resources.ApplyResources(this.decUnitLabel, "decUnitLabel");
            this.decUnitLabel.Name = "decUnitLabel";
            // 
            // accUnitLabel
            // 
            resources.ApplyResources(this.accUnitLabel, "accUnitLabel");
            this.accUnitLabel.Name = "accUnitLabel";
            // 
            // bInchNeg
            // 
            resources.ApplyResources(this.bInchNeg, "bInchNeg");
            this.bInchNeg.BackColor = System.Drawing.Color.Transparent;
            this.bInchNeg.BackgroundImage = global::Lorvolin.GMProgrammer.GMRTEX.Properties.Resources.INCH_NEGAITIVE_DIS;
            this.bInchNeg.FlatAppearance.BorderSize = 0;
            this.bInchNeg.Name = "bInchNeg";
            this.bInchNeg.UseVisualStyleBackColor = false;
            this.bInchNeg.LostFocus += new System.EventHandler(this.InchNegLostFocus);
            this.bInchNeg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InchNegMouseDown);
            this.bInchNeg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InchNegMouseUp);
            // 
            // backWardLabel
            // 
            resources.ApplyResources(this.backWardLabel, "backWardLabel");
            this.backWardLabel.Name = "backWardLabel";
            // 
            // bInchPos
            // 
            resources.ApplyResources(this.bInchPos, "bInchPos");
            this.bInchPos.BackColor = System.Drawing.Color.Transparent;
            this.bInchPos.BackgroundImage = global::Lorvolin.GMProgrammer.GMRTEX.Properties.Resources.INCH_POSITIVE_DIS;
            this.bInchPos.FlatAppearance.BorderSize = 0;
            this.bInchPos.Name = "bInchPos";
            this.bInchPos.UseVisualStyleBackColor = false;
            this.bInchPos.LostFocus += new System.EventHandler(this.InchPosLostFocus);
            this.bInchPos.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InchPosMouseDown);
            this.bInchPos.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InchPosMouseUp);
            // 
            // velocityUnitLabel
            // 
            resources.ApplyResources(this.velocityUnitLabel, "velocityUnitLabel");
            this.velocityUnitLabel.Name = "velocityUnitLabel";
            // 
            // distanceUnitLabel
            // 
            resources.ApplyResources(this.distanceUnitLabel, "distanceUnitLabel");
            this.distanceUnitLabel.Name = "distanceUnitLabel";
            // 
            // forWardLabel
            // 
            resources.ApplyResources(this.forWardLabel, "forWardLabel");
            this.forWardLabel.Name = "forWardLabel";
            // 
            // stopGroupBox
            // 
            resources.ApplyResources(this.stopGroupBox, "stopGroupBox");
            this.stopGroupBox.Controls.Add(this.stopLabel);
            this.stopGroupBox.Controls.Add(this.stopDecunitLabel);
            this.stopGroupBox.Controls.Add(this.btnStop);
            this.stopGroupBox.Controls.Add(this.tbStopDeceleration);
            this.stopGroupBox.Controls.Add(this.stopDecelerationLabel);
            this.stopGroupBox.Name = "stopGroupBox";
            this.stopGroupBox.TabStop = false;
            // 
            // stopLabel
            // 
            resources.ApplyResources(this.stopLabel, "stopLabel");
            this.stopLabel.Name = "stopLabel";
            // 
            // stopDecunitLabel
            // 
            resources.ApplyResources(this.stopDecunitLabel, "stopDecunitLabel");
            this.stopDecunitLabel.Name = "stopDecunitLabel";
            // 
            // btnStop
            // 
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.BackColor = System.Drawing.Color.Transparent;
            this.btnStop.BackgroundImage = global::Lorvolin.GMProgrammer.GMRTEX.Properties.Resources.STOP_DIS;
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new System.EventHandler(this.BtnStopClick);
            // 
            // tbStopDeceleration
            // 
            resources.ApplyResources(this.tbStopDeceleration, "tbStopDeceleration");
            this.tbStopDeceleration.Maximum = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.tbStopDeceleration.Name = "tbStopDeceleration";
            this.tbStopDeceleration.Validating += new System.ComponentModel.CancelEventHandler(this.StopDecelerationValidating);
            // 
            // stopDecelerationLabel
            // 
            resources.ApplyResources(this.stopDecelerationLabel, "stopDecelerationLabel");
            this.stopDecelerationLabel.Name = "stopDecelerationLabel";
            // 
            // homeLabel
            // 
            resources.ApplyResources(this.homeLabel, "homeLabel");
            this.homeLabel.Name = "homeLabel";
            // 
            // powerONBtn
            // 
            resources.ApplyResources(this.powerONBtn, "powerONBtn");
            this.powerONBtn.BackColor = System.Drawing.Color.Transparent;
            this.powerONBtn.BackgroundImage = global::Lorvolin.GMProgrammer.GMRTEX.Properties.Resources.SERVO_ON;
            this.powerONBtn.FlatAppearance.BorderSize = 0;
            this.powerONBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.powerONBtn.Name = "powerONBtn";
            this.powerONBtn.UseVisualStyleBackColor = false;
            this.powerONBtn.Click += new System.EventHandler(this.PowerOnBtnClick);
            // 
            // homeBtn
            // 
            resources.ApplyResources(this.homeBtn, "homeBtn");
            this.homeBtn.BackColor = System.Drawing.Color.Transparent;
            this.homeBtn.BackgroundImage = global::Lorvolin.GMProgrammer.GMRTEX.Properties.Resources.RTN_ORG_DIS;
            this.homeBtn.FlatAppearance.BorderSize = 0;
            this.homeBtn.Name = "homeBtn";
            this.homeBtn.UseVisualStyleBackColor = false;
            this.homeBtn.Click += new System.EventHandler(this.HomeBtnClick);
            // 
            // dgvMonitor
            // 
            resources.ApplyResources(this.dgvMonitor, "dgvMonitor");
            this.dgvMonitor.AllowUserToAddRows = false;
            this.dgvMonitor.AllowUserToDeleteRows = false;
            this.dgvMonitor.AllowUserToResizeColumns = false;
            this.dgvMonitor.AllowUserToResizeRows = false;
            this.dgvMonitor.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvMonitor.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvMonitor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvMonitor.Name = "dgvMonitor";
            this.dgvMonitor.ReadOnly = true;
            this.dgvMonitor.RowHeadersVisible = false;
            this.dgvMonitor.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvMonitor.RowTemplate.Height = 21;
            // 
            // errStsGroupBox
            // 
            resources.ApplyResources(this.errStsGroupBox, "errStsGroupBox");
            this.errStsGroupBox.Controls.Add(this.lblReset);
            this.errStsGroupBox.Controls.Add(this.allErrClearBtn);
            this.errStsGroupBox.Controls.Add(this.dgvError);
            this.errStsGroupBox.Controls.Add(this.errClearBtn);
            this.errStsGroupBox.Name = "errStsGroupBox";
            this.errStsGroupBox.TabStop = false;
            // 
            // lblReset
            // 
            resources.ApplyResources(this.lblReset, "lblReset");
            this.lblReset.Name = "lblReset";
            // 
            // allErrClearBtn
            // 
            resources.ApplyResources(this.allErrClearBtn, "allErrClearBtn");
            this.allErrClearBtn.Name = "allErrClearBtn";
            this.allErrClearBtn.UseVisualStyleBackColor = true;
            this.allErrClearBtn.Click += new System.EventHandler(this.AllErrClearBtnClick);
            // 
            // dgvError
            // 
            resources.ApplyResources(this.dgvError, "dgvError");
            this.dgvError.AllowUserToAddRows = false;
            this.dgvError.AllowUserToDeleteRows = false;
            this.dgvError.AllowUserToResizeRows = false;
            this.dgvError.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvError.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvError.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvError.Name = "dgvError";
            this.dgvError.ReadOnly = true;
            this.dgvError.RowHeadersVisible = false;
            this.dgvError.RowTemplate.Height = 21;
            // 
            // powGroup
            // 
            resources.ApplyResources(this.powGroup, "powGroup");
            this.powGroup.Controls.Add(this.dgvMonitor);
            this.powGroup.Controls.Add(this.commStsTxt);
            this.powGroup.Controls.Add(this.communicationStatusLabel);
            this.powGroup.Controls.Add(this.powerStsTxt);
            this.powGroup.Controls.Add(this.serverOnOffLabel);
            this.powGroup.Name = "powGroup";
            this.powGroup.TabStop = false;
            // 
            // commStsTxt
            // 
            resources.ApplyResources(this.commStsTxt, "commStsTxt");
            this.commStsTxt.Name = "commStsTxt";
            this.commStsTxt.ReadOnly = true;
            // 
            // communicationStatusLabel
            // 
            resources.ApplyResources(this.communicationStatusLabel, "communicationStatusLabel");
            this.communicationStatusLabel.Name = "communicationStatusLabel";
            // 
            // powerStsTxt
            // 
            resources.ApplyResources(this.powerStsTxt, "powerStsTxt");
            this.powerStsTxt.Name = "powerStsTxt";
            this.powerStsTxt.ReadOnly = true;
            // 
            // serverOnOffLabel
            // 
            resources.ApplyResources(this.serverOnOffLabel, "serverOnOffLabel");
            this.serverOnOffLabel.Name = "serverOnOffLabel";
            // 
            // lblForOffline
            // 
            resources.ApplyResources(this.lblForOffline, "lblForOffline");
            this.lblForOffline.Name = "lblForOffline";
            // 
            // CommissioningPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblForOffline);
            this.Controls.Add(this.powGroup);
            this.Controls.Add(this.errStsGroupBox);
            this.Controls.Add(this.driveGroupBox);
            this.Name = "CommissioningPage";
            ((System.ComponentModel.ISupportInitialize)(this.tbDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbVelocity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAcceleration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbJerk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDeceleration)).EndInit();
            this.driveGroupBox.ResumeLayout(false);
            this.driveGroupBox.PerformLayout();
            this.InchGroupBox.ResumeLayout(false);
            this.InchGroupBox.PerformLayout();
            this.stopGroupBox.ResumeLayout(false);
            this.stopGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbStopDeceleration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMonitor)).EndInit();
            this.errStsGroupBox.ResumeLayout(false);
            this.errStsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvError)).EndInit();
            this.powGroup.ResumeLayout(false);
            this.powGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Enabled and BackgroundImage of the command buttons are rewritten by EnableUpdate for
        /// each Status.
        /// </summary>
        private System.Windows.Forms.Button powerONBtn;
        private System.Windows.Forms.Button homeBtn;
        /// <summary>
        /// The NumericUpDown fields are edited by the user, with Validating writing them out, and
        /// filled from watches while isUpdateTextFields is set.
        /// </summary>
        private System.Windows.Forms.NumericUpDown tbDistance;
        private System.Windows.Forms.NumericUpDown tbVelocity;
        private System.Windows.Forms.NumericUpDown tbAcceleration;
        private System.Windows.Forms.Label lblDeacc;
        private System.Windows.Forms.Label velocityLabel;
        private System.Windows.Forms.Label lblAcc;
        private System.Windows.Forms.Label lblJerk;
        private System.Windows.Forms.NumericUpDown tbJerk;
        private System.Windows.Forms.Label distanceLabel;
        private System.Windows.Forms.NumericUpDown tbDeceleration;
        private System.Windows.Forms.Button bInchPos;
        private System.Windows.Forms.Button bInchNeg;
        private System.Windows.Forms.Button errClearBtn;
        private System.Windows.Forms.GroupBox driveGroupBox;
        private System.Windows.Forms.GroupBox errStsGroupBox;
        private System.Windows.Forms.GroupBox powGroup;
        private System.Windows.Forms.Label serverOnOffLabel;
        /// <summary>
        /// Read-only; its text "On" or "Off" is set by OnPowerStatusChanged and read by several
        /// handlers as the power state.
        /// </summary>
        private System.Windows.Forms.TextBox powerStsTxt;
        /// <summary>
        /// Shown only while the three group boxes are hidden; see SetVisibility.
        /// </summary>
        private System.Windows.Forms.Label lblForOffline;
        /// <summary>
        /// Filled by OnCommStatusChanged with the translated communication state and the raw
        /// number.
        /// </summary>
        private System.Windows.Forms.TextBox commStsTxt;
        private System.Windows.Forms.Label communicationStatusLabel;
        /// <summary>
        /// Bound to dataTable in InitializeGrid; cells are written through the table rows, not
        /// through the grid.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvMonitor;
        private System.Windows.Forms.Label powerLabel;
        private System.Windows.Forms.GroupBox InchGroupBox;
        private System.Windows.Forms.GroupBox stopGroupBox;
        private System.Windows.Forms.Button btnStop;
        /// <summary>
        /// Filled from stp.Deceleration by StopDeceleration and written back by
        /// StopDecelerationValidating.
        /// </summary>
        private System.Windows.Forms.NumericUpDown tbStopDeceleration;
        private System.Windows.Forms.Label stopDecelerationLabel;
        private System.Windows.Forms.Label homeLabel;
        private System.Windows.Forms.Label stopDecunitLabel;
        private System.Windows.Forms.Label backWardLabel;
        private System.Windows.Forms.Label forWardLabel;
        private System.Windows.Forms.Label stopLabel;
        private System.Windows.Forms.Label jerkUnitLabel;
        private System.Windows.Forms.Label decUnitLabel;
        private System.Windows.Forms.Label accUnitLabel;
        private System.Windows.Forms.Label velocityUnitLabel;
        private System.Windows.Forms.Label distanceUnitLabel;
        /// <summary>
        /// Managed by the DataGridErrorView created in the constructor.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvError;
        private System.Windows.Forms.Label homeRemarksLabel;
        private System.Windows.Forms.Button powerOFFBtn;
        /// <summary>
        /// Unlike errClearBtn, this button also resets the FbeFBError entries.
        /// </summary>
        private System.Windows.Forms.Button allErrClearBtn;
        private System.Windows.Forms.Label lblReset;
    }
    #endregion

}
