/*
 * Shows one check box that turns device diagnosis on or off for the device behind a connector
 * editor frame. Reload reads the device's driver info and target settings to decide whether the
 * box is enabled, visible and checked. While it does so, the bReloadActive flag keeps those writes
 * from being taken as user edits. A user change to the box goes through SaveSettings, which asks
 * for confirmation and then either writes the value to a modifiable device object or reloads the
 * box to undo the change. Each time the control loses focus, the page hooks the frame's
 * online-state event so that the box is refreshed when that state changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.TargetSettings;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.Core;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMFTP.PLCSetting
{
    public class PLCSetting : UserControl, IEditorPage, IEditorPageAppearance2, IEditorPageAppearance
    {
        #region Variables
        /// <summary>
        /// Set for the whole of Reload so that CkkEnableDiagnosisCheckedChanged ignores the
        /// CheckedChanged events raised by Reload's own writes to Checked; without it, every reload
        /// could open the save prompt.
        /// </summary>
        private bool bReloadActive;
        private System.Windows.Forms.CheckBox ckkEnableDiagnosis;
        /// <summary>
        /// Frame passed to the constructor, through which every device lookup goes; when it is
        /// null, Reload and SaveSettings do nothing.
        /// </summary>
        private IConnectorEditorFrame editor = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Construct and Destruct
        public PLCSetting(IConnectorEditorFrame pLCSettingConnectorEditor)
        {
            InitializeComponent();
            // The frame's online-state event is hooked later, in the Leave handler, not here.
            this.Leave += OnPLCSettingLeave;
            editor = pLCSettingConnectorEditor;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region IEditorPage members

        public bool HasOnlineMode
        {
            get
            {
                return true;
            }
        }

        public string PageIdentifier
        {
            get
            {
                return "PLCSetting";
            }
        }

        public string PageName
        {
            get
            {
                return Lorvolin.GMProgrammer.GMCommon.Properties.Resources.PlcSettingPageName;
            }
        }

        public Icon Icon
        {
            get
            {
                return null;
            }
        }

        public Control Control
        {
            get
            {
                return this;
            }
        }

        #endregion

        #region Event Handler

        internal void OnOnlineStateChanged(object sender, EventArgs e)
        {
            Reload();
        }

        /// <summary>
        /// Event handler for the leave event of the window. Subscribes once to the online state change of the editor.
        /// </summary>
        /// <param name="sender">The sending object.</param>
        /// <param name="args">The event argument.</param>
        private void OnPLCSettingLeave(object sender, EventArgs args)
        {
            if (null != editor)
            {
                // Removing before adding keeps exactly one subscription however often the control
                // loses focus; without the removal, each Leave would add another handler and
                // Reload would run once for every earlier Leave.
                editor.OnlineStateChanged -= OnOnlineStateChanged;
                editor.OnlineStateChanged += OnOnlineStateChanged;
            }
        }

        #endregion

        public void Reload()
        {
            // Raised before any write to the check box, because setting Checked below fires
            // CheckedChanged at once.
            bReloadActive = true;

            /* device diagnosis */
            try
            {
                if (null != editor)
                {
                    // false asks for the device object for reading only; SaveSettings passes true
                    // when it writes.
                    IDeviceObject2 obj_2 = editor.GetAssociatedDeviceObject(false) as IDeviceObject2;
                    if (null != obj_2)
                    {
                        /* diagnosis library available */
                        bool bLibDiagnosis = false;
                        // The cast to IDeviceObject5 throws if the object lacks that interface;
                        // the empty catch then leaves the box as it was.
                        ITargetSettings targetSettings = SystemInstances.TargetSettingsMgr.Settings.GetTargetSettingsById(((IDeviceObject5)obj_2).DeviceIdentificationNoSimulation);
                        if (targetSettings != null)
                        {
                            // The diagnosis library counts as available only when the target has a
                            // non-empty entry under this placeholder path; a missing entry returns
                            // the empty default and leaves bLibDiagnosis false.
                            string text = targetSettings.GetStringValue("library-management\\placeholder-libraries\\" + "CAA Device Diagnosis", string.Empty);
                            if (!String.IsNullOrEmpty(text))
                            {
                                bLibDiagnosis = true;
                            }
                        }

                        /* If GM is ONLINE, ckkEnableDiagnosis can't be picked. */
                        if (GMCommonUtil.IsOnLine())
                        {
                            ckkEnableDiagnosis.Enabled = false;
                        }
                        else
                        {
                            ckkEnableDiagnosis.Enabled = true;
                        }

                        // The mode from IDriverInfo13 overrides the online-based Enabled value set
                        // just above; for example, AlwaysEnabled enables the box even while
                        // online, and HideCheckbox hides it entirely.
                        IDriverInfo4 objDriverInfo = (IDriverInfo4)obj_2.DriverInfo;
                        if (objDriverInfo is IDriverInfo13)
                        {
                            switch ((objDriverInfo as IDriverInfo13).DiagnosisCheckboxMode)
                            {
                                case DiagnosisCheckboxMode.AlwaysEnabled:
                                    ckkEnableDiagnosis.Enabled = true;
                                    ckkEnableDiagnosis.Visible = true;
                                    break;
                                case DiagnosisCheckboxMode.AlwaysDisabled:
                                    ckkEnableDiagnosis.Enabled = false;
                                    ckkEnableDiagnosis.Visible = true;
                                    break;
                                case DiagnosisCheckboxMode.HideCheckbox:
                                    ckkEnableDiagnosis.Enabled = false;
                                    ckkEnableDiagnosis.Visible = false;
                                    break;
                            }
                        }

                        // With both IDriverInfo8 and the library, Checked mirrors the stored
                        // EnableDiagnosis value; otherwise the box is disabled whatever the mode
                        // switch chose, and Checked keeps its previous state.
                        if (objDriverInfo is IDriverInfo8 && bLibDiagnosis)
                        {
                            ckkEnableDiagnosis.Checked = (objDriverInfo as IDriverInfo8).EnableDiagnosis;
                        }
                        else
                        {
                            //diagnosis check box is not enabled      
                            ckkEnableDiagnosis.Enabled = false;
                        }
                    }
                }

            }
            catch
            {
            }

            // Cleared after the try so that an exception during the read still lets later user
            // clicks reach SaveSettings.
            bReloadActive = false;

        }
        internal void Save(bool bCommit)
        {
        }

        private void SaveSettings()
        {
            try
            {
                if (null == editor)
                {
                    return;
                }
                else
                {
                    // The prompt defaults to No, and any answer other than Yes reloads the box,
                    // putting Checked back to the stored value.
                    if (SystemInstances.MessageService.Prompt(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.MESSAGE_ERROR_PLCSETTING_WARNINGNODOWNLOAD, PromptChoice.YesNo, PromptResult.No, "WarningNoDownloadPossible") == PromptResult.Yes)
                    {
                        // true asks for the device object for modification, which is needed to
                        // write EnableDiagnosis.
                        IDeviceObject2 deviceObject = editor.GetAssociatedDeviceObject(true) as IDeviceObject2;
                        if (null != deviceObject)
                        {
                            IDriverInfo5 objDriverInfo = deviceObject.DriverInfo as IDriverInfo5;
                            // If the driver info lacks IDriverInfo8, nothing is stored and the box
                            // keeps the user's choice.
                            if (objDriverInfo is IDriverInfo8)
                            {
                                (objDriverInfo as IDriverInfo8).EnableDiagnosis = ckkEnableDiagnosis.Checked;
                            }
                        }
                        else
                        {
                            // Without a device object the change cannot be stored, so Reload
                            // restores the box from the read-only device.
                            Reload();
                        }
                    }
                    else
                    {
                        Reload();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Stores the diagnosis setting when the check box is changed by the user.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">System EventArgs</param>
        private void CkkEnableDiagnosisCheckedChanged(object sender, EventArgs e)
        {
            // Changes made by Reload mirror stored values and need no saving or prompt.
            if (bReloadActive)
            {
                return;
            }
            SaveSettings();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PLCSetting));
            this.ckkEnableDiagnosis = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // ckkEnableDiagnosis
            // 
            resources.ApplyResources(this.ckkEnableDiagnosis, "ckkEnableDiagnosis");
            this.ckkEnableDiagnosis.Name = "ckkEnableDiagnosis";
            this.ckkEnableDiagnosis.UseVisualStyleBackColor = true;
            this.ckkEnableDiagnosis.CheckedChanged += new System.EventHandler(this.CkkEnableDiagnosisCheckedChanged);
            // 
            // PLCSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ckkEnableDiagnosis);
            this.Name = "PLCSetting";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
