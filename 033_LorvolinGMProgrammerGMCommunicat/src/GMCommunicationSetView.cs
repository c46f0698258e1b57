/*
 * Builds a dialog that finds the USB serial port, holds a communication timeout value, and
 * rewrites the gateway's router and serial or network driver settings to match. GetSerialPort asks
 * WMI for serial ports, keeps those whose caption contains GMProgrammerDefine.USBCOMNAME, and
 * shows the first one by name in usbPortLb; GetwayCFG later reads that label text to decide which
 * port number it writes. ShowTimeOut and ShowUSBPortView each store a flag and toggle a panel, and
 * the Load handler reads the same flags to size and title the form, so they should be set before
 * the form is shown. GetwayCFG connects to the online gateway device, writes configuration only
 * where a value is absent or differs, disconnects, and reboots the gateway only when something was
 * written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using _3S.ElreVia.Core.Online;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMCommunicationSetting
{
    /// <summary>
    /// GM Communcation Setting Tool View
    /// </summary>
    public class GMCommunicationSetView : Form
    {
        /// <summary>
        /// Store the com lists
        /// </summary>
        public struct DeviceCOM
        {
            /// <summary>
            /// Struct DeviceCOM 
            /// </summary>
            /// <param name="drivername"></param>
            /// <param name="comname"></param>
            /// <param name="portno"></param>
            public DeviceCOM(string drivername ,string comname, int portno)
            {
                DriverName = drivername;
                COMName = comname;
                PortNo = portno;
            }
            /// <summary>
            ///  Driver name 
            /// </summary>
            public string DriverName { get; }
            /// <summary>
            /// COM name
            /// </summary>
            public string COMName { get; }
            /// <summary>
            /// COM port No.
            /// </summary>
            public int PortNo { get; }
        }
        /// <summary>
        /// Replaced on every GetwayCFG call by GateWaySetting.GetGateway(); a null result makes
        /// GetwayCFG return false before any device access.
        /// </summary>
        private IGateway getway = null;
        /// <summary>
        /// Device COM sets
        /// </summary>
        private HashSet<DeviceCOM> setDevice = null;

        /// <summary>
        /// Backs ShowTimeOut; also read by GMToolViewLoad to pick the form size and title.
        /// </summary>
        private bool showTimeOut = false;//"Show TimeOut" flag

        /// <summary>
        /// Backs ShowUSBPortView; GetwayCFG uses it to choose between the COM setup and the
        /// Ethernet/TCP setup.
        /// </summary>
        private bool showUSBPortView = false;//"Show USBPortView" flag

        /// <summary>
        /// Win32 serial port WMI class
        /// </summary>
        private ManagementClass mcW32SerPort = new ManagementClass("Win32_SerialPort");

        /// <summary>
        /// Initial Communication Setting Tool
        /// </summary>
        public GMCommunicationSetView()
        {
            this.InitializeComponent();
        }
        /// <summary>
        ///  NumericUpDown value
        /// </summary>
        public int NumeriacUpDownValue
        {
            // The decimal is converted through its text, so this holds only while the control
            // shows whole numbers; the designer limits it to 5..600 with a default of 10.
            get { return int.Parse(this.timeSetNumericUpDown.Value.ToString()); }
            // Assigning a value outside the control's Minimum..Maximum range makes NumericUpDown
            // throw.
            set { this.timeSetNumericUpDown.Value = value; }
        }

        /// <summary>
        ///  Show Timeout
        /// </summary>
        public bool ShowTimeOut
        {
            get { return this.showTimeOut; }
            set
            {
                this.showTimeOut = value;
                // Hiding the panel lets the flow layout close the gap it leaves.
                this.panelTimeOut.Visible = value;
            }
        }

        /// <summary>
        /// Show USB Port selected
        /// </summary>
        public bool ShowUSBPortView
        {
            get { return this.showUSBPortView; }
            set
            {
                this.showUSBPortView = value;
                this.panelPortSelect.Visible = value;
            }
        }

        /// <summary>
        /// get and set gate way
        /// </summary>
        public IGateway Getway { get => getway; set => getway = value; }

        #region get COM message
        /// <summary>
        /// Get serial port message
        /// </summary>
        public bool GetSerialPort()
        {
            try
            {
                //Release contend everytime load form
                if (this.setDevice == null)
                {
                    // DeviceCOM is a struct, so the set compares entries by all three properties
                    // and an identical port reported twice is stored once.
                    this.setDevice = new HashSet<DeviceCOM>();
                }
                // Cleared on every call so ports unplugged since the last scan do not linger.
                this.setDevice.Clear();
                // The device name label always shows the filter text, even when no port is found.
                this.deviceNameLb.Text = GMProgrammerDefine.USBCOMNAME;
                this.usbPortLb.Text = string.Empty;

                foreach (ManagementObject mobject in this.mcW32SerPort.GetInstances())
                {
                    //COM driver name and COM name
                    string captionName = mobject.GetPropertyValue("Caption").ToString();
                    // Only ports whose Caption contains the USB COM name are kept; all other
                    // serial ports are skipped.
                    if (captionName.Contains(GMProgrammerDefine.USBCOMNAME))
                    {
                        string deviceMessage = mobject.GetPropertyValue("DeviceID").ToString();
                        // DeviceID is expected to be "COM" followed by digits, e.g. "COM7" gives
                        // 7; any other form makes int.Parse throw, and the catch then empties the
                        // whole list.
                        int deviceName = int.Parse(deviceMessage.Replace("COM", string.Empty));
                        DeviceCOM deviceCOMName = new DeviceCOM(captionName, deviceMessage, deviceName);
                        this.setDevice.Add(deviceCOMName);
                    }
                }
                if (this.setDevice.Count != 0)
                {
                    //Order list
                    List<DeviceCOM> devicelists = this.setDevice.ToList();
                    // The comparison is textual and case-insensitive, so with COM3 and COM10
                    // present "COM10" sorts first and becomes the shown port.
                    devicelists.Sort((com1, com2)=>string.Compare(com1.COMName, com2.COMName, true));
                    this.usbPortLb.Text = devicelists[0].COMName;
                    return true;
                }
                else
                {
                    // With no matching port an error is shown and the method falls through to
                    // return false.
                    _3S.ElreVia.Core.SystemInstances.Engine.MessageService.Error(GMCommon.Properties.Resources.NoUSBPortErr);
                }
            }
            catch
            {
                // Any failure during enumeration leaves no partial selection behind, so GetwayCFG
                // would later see an empty port label.
                this.setDevice.Clear();
                this.usbPortLb.Text = string.Empty;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Read Config value and Write
        /// </summary>
        /// <returns></returns>
        public bool GetwayCFG()
        {
            this.Getway = GateWaySetting.GetGateway();
            if (this.Getway == null)
            {
                return false;
            }
            // The scan runs before GetOnlineDevice so that a device can be found.
            GateWaySetting.GateWayScan();
            IOnlineDevice13 onlineDevice = null;
            bool IsRe_Boot = false;
            try
            {
                if (!GateWaySetting.GetOnlineDevice(out onlineDevice))
                {
                    return false;
                }
                if (onlineDevice != null)
                {
                    // Connected here and always disconnected in the finally block, including on
                    // early return or exception.
                    onlineDevice.Connect();
                    List<string> listConfig = new List<string>();
                    // Reads N.MainNet for N = 0, 1, ... until a value is null or empty, so the
                    // list always ends with one empty entry; e.g. values "ether x" then "" give
                    // ["ether x", ""], and Count-1 = 1 is the first free index.
                    for (int i = 0; i == 0 || !(string.IsNullOrEmpty(listConfig[i - 1])); i++)
                    {
                        listConfig.Add(GateWaySetting.ReadConfigString(onlineDevice, "CmpRouter", string.Format("{0}.MainNet", i.ToString())));
                    }
                    if (this.showUSBPortView)
                    {
                        // Contains matches a whole entry, so only a MainNet exactly equal to "COM"
                        // counts.
                        if (listConfig.Contains("COM"))
                        {
                            string comPort = GateWaySetting.ReadConfigString(onlineDevice, "CmpBlkDrvCom", "Com.0.Port");
                            string comName = GateWaySetting.ReadConfigString(onlineDevice, "CmpBlkDrvCom", "Com.0.Name");
                            string comBaudrate = GateWaySetting.ReadConfigString(onlineDevice, "CmpBlkDrvCom", "Com.0.Baudrate");
                            // The port is compared as the bare number from the label, e.g. label
                            // "COM7" against stored "7"; if any of the three values is missing or
                            // differs, all three are rewritten together.
                            if (string.IsNullOrEmpty(comPort) || string.IsNullOrEmpty(comName) || string.IsNullOrEmpty(comBaudrate)
                                || !comPort.Equals(this.usbPortLb.Text.Replace("COM", string.Empty)) || !comName.Equals("COM") || !comBaudrate.Equals("115200"))
                            {
                                GateWaySetting.WriteConfigString(onlineDevice, "CmpBlkDrvCom", "Com.0.Port", this.usbPortLb.Text.Replace("COM", string.Empty));
                                GateWaySetting.WriteConfigString(onlineDevice, "CmpBlkDrvCom", "Com.0.Name", "COM");
                                GateWaySetting.WriteConfigString(onlineDevice, "CmpBlkDrvCom", "Com.0.Baudrate", "115200");
                                IsRe_Boot = true;
                            }
                        }
                        else
                        {
                            // No COM net exists, so COM is added at the first free MainNet index
                            // found by the read loop.
                            GateWaySetting.WriteConfigString(onlineDevice, "CmpRouter", string.Format("{0}.MainNet", (listConfig.Count - 1).ToString()), "COM");
                            GateWaySetting.WriteConfigString(onlineDevice, "CmpBlkDrvCom", "Com.0.Port", this.usbPortLb.Text.Replace("COM", string.Empty));
                            GateWaySetting.WriteConfigString(onlineDevice, "CmpBlkDrvCom", "Com.0.Name", "COM");
                            GateWaySetting.WriteConfigString(onlineDevice, "CmpBlkDrvCom", "Com.0.Baudrate", "115200");
                            IsRe_Boot = true;
                        }
                    }
                    else
                    {
                        // Adds the "ether x" net with one BlkDrvShm subnet and sets the UDP
                        // DefaultPortIndex, but only when it is absent.
                        if (listConfig.Contains("ether x") == false)
                        {
                            GateWaySetting.WriteConfigString(onlineDevice, "CmpRouter", string.Format("{0}.MainNet", (listConfig.Count - 1).ToString()), "ether x");
                            GateWaySetting.WriteConfigString(onlineDevice, "CmpRouter", string.Format("{0}.NumSubNets", (listConfig.Count - 1).ToString()), "1");
                            GateWaySetting.WriteConfigString(onlineDevice, "CmpRouter", string.Format("{0}.SubNet.0.Interface", (listConfig.Count - 1).ToString()), "BlkDrvShm");
                            GateWaySetting.WriteConfigString(onlineDevice, "CmpBlkDrvUdp", "DefaultPortIndex", "3");
                            // The in-memory list is advanced as if re-read, so the BlkDrvTcp check
                            // below writes to the next free index rather than overwriting "ether
                            // x"; e.g. [""] becomes ["ether x", ""] and TCP goes to 1.MainNet.
                            listConfig[listConfig.Count - 1] = "ether x";
                            listConfig.Add(string.Empty);
                            IsRe_Boot = true;
                        }
                        // Checked separately from "ether x", so each net is added only if it is
                        // missing.
                        if(listConfig.Contains("BlkDrvTcp") == false)
                        {
                            GateWaySetting.WriteConfigString(onlineDevice, "CmpRouter", string.Format("{0}.MainNet", (listConfig.Count - 1).ToString()), "BlkDrvTcp");
                            GateWaySetting.WriteConfigString(onlineDevice, "CmpBlkDrvTcp", "ListenPort", "11743");
                            IsRe_Boot = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Configuration errors are reported and stop the method; a partly written
                // configuration is not rebooted.
                _3S.ElreVia.Core.SystemInstances.Engine.MessageService.Error(ex.Message);
                return false;
            }
            finally
            {
                if (onlineDevice != null)
                {
                    if (onlineDevice.IsConnected)
                    {
                        onlineDevice.Disconnect();
                    }
                }
            }
            try
            {
                // The reboot runs only after the device has been disconnected, and only when at
                // least one value was written.
                if (IsRe_Boot)
                {
                    GateWaySetting.ReBoot();
                }
            }
            catch(Exception ex)
            {
                // Matched by the exception's type name text, so any exception type whose full name
                // contains InvalidOperationException gets the permission message instead of its
                // own text.
                if(ex.GetType().ToString().Contains("InvalidOperationException"))
                {
                    _3S.ElreVia.Core.SystemInstances.Engine.MessageService.Error(GMCommon.Properties.Resources.PermissionErr);
                }
                else
                {
                    _3S.ElreVia.Core.SystemInstances.Engine.MessageService.Error(ex.Message);
                }
                return false;
            }
            // Also reached when GetOnlineDevice succeeds with a null device or nothing needed
            // changing; in those cases nothing is written.
            return true;
        }

        /// <summary>
        /// Form load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GMToolViewLoad(object sender, EventArgs e)
        {
            // When both flags are false, the second block runs last, so its 282x191 size and group
            // box title win.
            if (!this.showTimeOut)
            {
                this.Size = new System.Drawing.Size(282, 221);
                // Removes both "(U)" and "(&U)" accelerator markers from the command name so the
                // title shows plain text.
                this.Text = GMCommon.Properties.Resources.CmdName.Replace("(U)", string.Empty);
                this.Text = this.Text.Replace("(&U)", string.Empty);
            }
            if (!this.showUSBPortView)
            {
                this.Size = new System.Drawing.Size(282, 191);
                this.Text = this.communicationSetTimeoutGroupBox.Text;
            }
        }
        /// <summary>
        /// Time Out select
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeSetNumericUpDownValueChanged(object sender, EventArgs e)
        {
            // Writes the control's current value back through NumeriacUpDownValue, which sets the
            // same control's Value.
            this.NumeriacUpDownValue = int.Parse(this.timeSetNumericUpDown.Value.ToString());
        }

        /// <summary>
        /// Btn cancle timeOut
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancleClick(object sender, EventArgs e)
        {
            // Restores the designer default of 10; the button's DialogResult is Cancel, so the
            // dialog still closes.
            this.timeSetNumericUpDown.Value = 10;
        }

        /// <summary>
        /// Disposed in Dispose only when not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMCommunicationSetView));
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panelPortSelect = new System.Windows.Forms.Panel();
            this.communicationSetGroupBox = new System.Windows.Forms.GroupBox();
            this.usbPortLb = new System.Windows.Forms.Label();
            this.deviceNameLb = new System.Windows.Forms.Label();
            this.dsedComLb = new System.Windows.Forms.Label();
            this.deviceLb = new System.Windows.Forms.Label();
            this.panelTimeOut = new System.Windows.Forms.Panel();
            this.communicationSetTimeoutGroupBox = new System.Windows.Forms.GroupBox();
            this.timeSetNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.communicationTimeoutTimeSetLabel = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cancleButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel.SuspendLayout();
            this.panelPortSelect.SuspendLayout();
            this.communicationSetGroupBox.SuspendLayout();
            this.panelTimeOut.SuspendLayout();
            this.communicationSetTimeoutGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeSetNumericUpDown)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Controls.Add(this.panelPortSelect);
            this.flowLayoutPanel.Controls.Add(this.panelTimeOut);
            this.flowLayoutPanel.Controls.Add(this.panel3);
            resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            // 
            // panelPortSelect
            // 
            this.panelPortSelect.Controls.Add(this.communicationSetGroupBox);
            resources.ApplyResources(this.panelPortSelect, "panelPortSelect");
            this.panelPortSelect.Name = "panelPortSelect";
            // 
            // communicationSetGroupBox
            // 
            resources.ApplyResources(this.communicationSetGroupBox, "communicationSetGroupBox");
            this.communicationSetGroupBox.Controls.Add(this.usbPortLb);
            this.communicationSetGroupBox.Controls.Add(this.deviceNameLb);
            this.communicationSetGroupBox.Controls.Add(this.dsedComLb);
            this.communicationSetGroupBox.Controls.Add(this.deviceLb);
            this.communicationSetGroupBox.Name = "communicationSetGroupBox";
            this.communicationSetGroupBox.TabStop = false;
            // 
            // usbPortLb
            // 
            this.usbPortLb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.usbPortLb, "usbPortLb");
            this.usbPortLb.Name = "usbPortLb";
            // 
            // deviceNameLb
            // 
            this.deviceNameLb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.deviceNameLb, "deviceNameLb");
            this.deviceNameLb.Name = "deviceNameLb";
            // 
            // dsedComLb
            // 
            resources.ApplyResources(this.dsedComLb, "dsedComLb");
            this.dsedComLb.Name = "dsedComLb";
            // 
            // deviceLb
            // 
            resources.ApplyResources(this.deviceLb, "deviceLb");
            this.deviceLb.Name = "deviceLb";
            // 
            // panelTimeOut
            // 
            this.panelTimeOut.Controls.Add(this.communicationSetTimeoutGroupBox);
            resources.ApplyResources(this.panelTimeOut, "panelTimeOut");
            this.panelTimeOut.Name = "panelTimeOut";
            // 
            // communicationSetTimeoutGroupBox
            // 
            resources.ApplyResources(this.communicationSetTimeoutGroupBox, "communicationSetTimeoutGroupBox");
            this.communicationSetTimeoutGroupBox.Controls.Add(this.timeSetNumericUpDown);
            this.communicationSetTimeoutGroupBox.Controls.Add(this.communicationTimeoutTimeSetLabel);
            this.communicationSetTimeoutGroupBox.Name = "communicationSetTimeoutGroupBox";
            this.communicationSetTimeoutGroupBox.TabStop = false;
            // 
            // timeSetNumericUpDown
            // 
            resources.ApplyResources(this.timeSetNumericUpDown, "timeSetNumericUpDown");
            this.timeSetNumericUpDown.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.timeSetNumericUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.timeSetNumericUpDown.Name = "timeSetNumericUpDown";
            this.timeSetNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.timeSetNumericUpDown.ValueChanged += new System.EventHandler(this.TimeSetNumericUpDownValueChanged);
            // 
            // communicationTimeoutTimeSetLabel
            // 
            resources.ApplyResources(this.communicationTimeoutTimeSetLabel, "communicationTimeoutTimeSetLabel");
            this.communicationTimeoutTimeSetLabel.Name = "communicationTimeoutTimeSetLabel";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.cancleButton);
            this.panel3.Controls.Add(this.okButton);
            this.panel3.Name = "panel3";
            // 
            // cancleButton
            // 
            resources.ApplyResources(this.cancleButton, "cancleButton");
            this.cancleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancleButton.Name = "cancleButton";
            this.cancleButton.UseVisualStyleBackColor = true;
            this.cancleButton.Click += new System.EventHandler(this.BtnCancleClick);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // GMCommunicationSetView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancleButton;
            this.Controls.Add(this.flowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GMCommunicationSetView";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.GMToolViewLoad);
            this.flowLayoutPanel.ResumeLayout(false);
            this.panelPortSelect.ResumeLayout(false);
            this.communicationSetGroupBox.ResumeLayout(false);
            this.communicationSetGroupBox.PerformLayout();
            this.panelTimeOut.ResumeLayout(false);
            this.communicationSetTimeoutGroupBox.ResumeLayout(false);
            this.communicationSetTimeoutGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeSetNumericUpDown)).EndInit();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        /// <summary>
        /// Shown or hidden by ShowUSBPortView; it holds the device and port labels.
        /// </summary>
        private System.Windows.Forms.Panel panelPortSelect;
        private System.Windows.Forms.GroupBox communicationSetGroupBox;
        private System.Windows.Forms.Label dsedComLb;
        private System.Windows.Forms.Label deviceLb;
        /// <summary>
        /// Shown or hidden by ShowTimeOut; it holds the timeout spinner.
        /// </summary>
        private System.Windows.Forms.Panel panelTimeOut;
        private System.Windows.Forms.GroupBox communicationSetTimeoutGroupBox;
        private System.Windows.Forms.NumericUpDown timeSetNumericUpDown;
        private System.Windows.Forms.Label communicationTimeoutTimeSetLabel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button cancleButton;
        private System.Windows.Forms.Button okButton;
        /// <summary>
        /// Filled by GetSerialPort; its text with "COM" removed is the port number that GetwayCFG
        /// writes to Com.0.Port.
        /// </summary>
        private System.Windows.Forms.Label usbPortLb;
        /// <summary>
        /// Set by GetSerialPort to GMProgrammerDefine.USBCOMNAME.
        /// </summary>
        private System.Windows.Forms.Label deviceNameLb;
    }
}
