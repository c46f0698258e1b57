/*
 * A device-editor page that shows and edits a device's movement type, position period and velocity
 * ramp type, and hosts scaling, mapping and online sub-controls that share the same device
 * context. ReadParams copies parameter values into the radio buttons and text box, _ehDataChanged
 * writes the controls back through a write connector, and SetVisibility shows or hides controls by
 * each parameter's access right. The shared m_bUpdatingData flag keeps control events raised by
 * these programmatic updates from being written back. Every path ends by checking the position
 * period text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core.OnlineHelp;


namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    [AssociatedOnlineHelpTopicAttribute("elrevia_softmotion_light.chm::/_sm_f_softmotionlight.htm")]
    [AssociatedOnlineHelpTopicAttribute("elrevia.chm::/softmotionlight_deviceconfiguration.htm")]
    internal class SoftMotionLightPage : System.Windows.Forms.UserControl, ISMEditorPage
	{
        /// <summary>
        /// Supplies the read and write connectors and is handed to the mapping and online
        /// sub-controls.
        /// </summary>
        private ISMDeviceContext m_smc;
        /// <summary>
        /// Re-entrancy guard: while true, ReadParams and _ehDataChanged do nothing, so Checked and
        /// Text assignments made in code don't trigger a write.
        /// </summary>
        private bool m_bUpdatingData;

        #region constructor

        public SoftMotionLightPage(ISMDeviceContext smc)
        {
            // Must run first, because the designer code creates the sub-controls that the
            // following lines initialize.
            InitializeComponent();            
            m_smc = smc;
            // Scaling receives a delegate rather than a connector, so it fetches a fresh connector
            // from the context on each use.
            m_scalingSettings.Initialize(GetConnector);
            m_mappingControl.Initialize(new SoftMotionService(m_smc));
            m_onlineControl.Initialize(m_smc);
		}

        /// <summary>
        /// bWrite picks the context's write connector (true) or read connector (false).
        /// </summary>
        private IConnector GetConnector(bool bWrite)
        {
            return m_smc.GetConnector(bWrite);
        }

        #endregion

        public void SetVisibility()
        {
            m_bUpdatingData = true;
            IConnector connector1 = this.GetConnector(false);
            APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            try
            {
                // Any exception here, including one from a null connector, lands in the catch and
                // only hides the mapping group.
                IParameter parameter1 = connector1.HostParameterSet.GetParameter((long)DeviceParameter.MOVEMENTTYPE);
                if (parameter1 != null)
                {
                    // Both movement radio buttons are shown only when the parameter is ReadWrite;
                    // the rotary group follows the rotary selection.
                    this.rbRotary.Visible = parameter1.GetAccessRight(false) == AccessRight.ReadWrite;
                    this.rbLinear.Visible = parameter1.GetAccessRight(false) == AccessRight.ReadWrite;
                    this.gbRotarySettings.Visible = this.rbRotary.Checked;
                }
                else
                {
                    // With no movement parameter the choice stays visible but the rotary settings
                    // are hidden.
                    this.rbRotary.Visible = true;
                    this.rbLinear.Visible = true;
                    this.gbRotarySettings.Visible = false;
                }
                parameter1 = connector1.HostParameterSet.GetParameter((long)DeviceParameter.POSITIONPERIOD);
                if (parameter1 != null)
                {
                    this.tbPositionPeriod.Visible = parameter1.GetAccessRight(false) == AccessRight.ReadWrite;
                }
                else
                {
                    this.tbPositionPeriod.Visible = false;
                }
                this.gbMapping.Visible = this.m_mappingControl.HasMappings();
            }
            catch
            {
                this.gbMapping.Visible = false;
            }
            this.m_bUpdatingData = false;
            this.CheckIfInputsCorrect();
        }
        public void ReadParams()
        {
            IConnector connector1 = this.GetConnector(false);
            // Skips the read when an update is already running or no read connector exists.
            if ((!this.m_bUpdatingData && (connector1 != null)))
            {
                this.m_bUpdatingData = true;
                IConverterFromIEC instance1 = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
                try
                {
                    this.m_scalingSettings.ReadParams();
                    object obj0;
                    TypeClass class0;
                    IParameter parameter1 = connector1.HostParameterSet.GetParameter((long)DeviceParameter.MOVEMENTTYPE);
                    if (parameter1 != null)
                    {
                        // The IEC converter turns the stored text into an integer; 0 checks
                        // rotary, 1 checks linear, and any other value, say 2, unchecks both.
                        instance1.GetInteger(parameter1.Value, out obj0, out class0);
                        long num0 = long.Parse(obj0.ToString());
                        this.rbRotary.Checked = num0 == 0;
                        this.rbLinear.Checked = num0 == 1;
                    }
                    parameter1 = connector1.HostParameterSet.GetParameter((long)DeviceParameter.POSITIONPERIOD);
                    if (parameter1 != null)
                    {
                        this.tbPositionPeriod.Text = parameter1.Value;
                    }
                    // RAMPTYPE has no null check, so a device without it throws into the catch,
                    // skipping the mapping read; 0 selects trapezoid, 1 selects sin².
                    instance1.GetInteger(connector1.HostParameterSet.GetParameter((long)DeviceParameter.RAMPTYPE).Value, out obj0, out class0);
                    long num1 = long.Parse(obj0.ToString());
                    this.rbVelTrapez.Checked = num1 == 0;
                    this.rbVelSin2.Checked = num1 == 1;
                    this.m_mappingControl.ReadParams();
                    this.gbMapping.Visible = this.m_mappingControl.HasMappings();
                }
                catch
                {
                    this.gbMapping.Visible = false;
                }
                // The flag is cleared before SetVisibility, which sets and clears it again itself.
                this.m_bUpdatingData = false;
                this.CheckIfInputsCorrect();
                this.SetVisibility();
            }
        }

        /// <summary>
        /// Wired to the movement and ramp radio buttons and the position period text box; writes
        /// the whole page state back on any change.
        /// </summary>
        private void _ehDataChanged(object sender, System.EventArgs e)
        {
            if (!m_bUpdatingData)
            {
                m_bUpdatingData = true;

                IConnector cn = GetConnector(true);
                if (cn != null)
                {
                    try
                    {
                        if (cn.HostParameterSet.Contains((long)DeviceParameter.MOVEMENTTYPE))
                        {
                            // Uses the same encoding ReadParams reads: rotary is "0", otherwise
                            // "1".
                            cn.HostParameterSet.GetParameter((long)DeviceParameter.MOVEMENTTYPE).Value = rbRotary.Checked ? "0" : "1";
                        }
                        if (cn.HostParameterSet.Contains((long)DeviceParameter.POSITIONPERIOD))
                        {
                            cn.HostParameterSet.GetParameter((long)DeviceParameter.POSITIONPERIOD).Value = this.tbPositionPeriod.Text;
                        }
                        // Stays "0" when neither ramp button is checked.
                        string strVelType = "0";
                        if (rbVelTrapez.Checked)
                        {
                            strVelType = "0";
                        }
                        else if (rbVelSin2.Checked)
                        {
                            strVelType = "1";
                        }
                        // RAMPTYPE is written without a Contains check; if it is missing the
                        // exception is swallowed after the earlier writes have already been
                        // applied.
                        cn.HostParameterSet.GetParameter((long)DeviceParameter.RAMPTYPE).Value = strVelType;

                        // Shows the rotary settings as soon as rotary is selected, ahead of the
                        // SetVisibility call below.
                        gbRotarySettings.Visible = rbRotary.Checked;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ReadParams();
                }

                m_bUpdatingData = false;
                CheckIfInputsCorrect();
                SetVisibility();
            }
        }

        /// <summary>
        /// Checks the position period text as a REAL and sets the error icon, then runs the scaling
        /// control's period check against the read connector; only the REAL check decides the
        /// returned value.
        /// </summary>
        private bool CheckIfInputsCorrect()
        {
            bool bInputsCorrect = false;
            General.CheckREALSetEP(epPositionPeriod, tbPositionPeriod, tbPositionPeriod.Text,
                true, false, false, ref bInputsCorrect);
            ScalingSettings_Full.CheckPositionPeriod(GetConnector(false), epPositionPeriod, tbPositionPeriod);
            return bInputsCorrect;
        }

        /// <summary>
        /// The hosting editor embeds the page itself.
        /// </summary>
        public Control Control
        {
            get { return this; }
        }

        public Icon Icon
        {
            // The page supplies no icon.
            get { return null; }
        }

        public string PageName
        {
            get { return Strings.SoftMotionLightPageName; }
        }
        public string PageIdentifier
        {
            // Fixed identifier for this page, independent of the localized PageName.
            get { return "SMLPage"; }
        }
               
        #region Code generated by Visual Studio

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoftMotionLightPage));
            this.gbGeneralSettings = new System.Windows.Forms.GroupBox();
            this.gbRotarySettings = new System.Windows.Forms.GroupBox();
            this.lbModuloValue = new System.Windows.Forms.Label();
            this.tbPositionPeriod = new System.Windows.Forms.TextBox();
            this.rbLinear = new System.Windows.Forms.RadioButton();
            this.rbRotary = new System.Windows.Forms.RadioButton();
            this.gbScaling = new System.Windows.Forms.GroupBox();
            this.m_scalingSettings = new _3S.ElreVia.DeviceEditorSoftMotion.ScalingSettings_Full();
            this.gbMapping = new System.Windows.Forms.GroupBox();
            this.m_mappingControl = new _3S.ElreVia.DeviceEditorSoftMotion.MappingControl();
            this.gbVelocityRamp = new System.Windows.Forms.GroupBox();
            this.rbVelSin2 = new System.Windows.Forms.RadioButton();
            this.rbVelTrapez = new System.Windows.Forms.RadioButton();
            this.m_gpOnline = new System.Windows.Forms.GroupBox();
            this.m_onlineControl = new _3S.ElreVia.DeviceEditorSoftMotion.OnlineControlSML();
            this.epPositionPeriod = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbGeneralSettings.SuspendLayout();
            this.gbRotarySettings.SuspendLayout();
            this.gbScaling.SuspendLayout();
            this.gbMapping.SuspendLayout();
            this.gbVelocityRamp.SuspendLayout();
            this.m_gpOnline.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.epPositionPeriod)).BeginInit();
            this.SuspendLayout();
            // 
            // gbGeneralSettings
            // 
            this.gbGeneralSettings.Controls.Add(this.gbRotarySettings);
            this.gbGeneralSettings.Controls.Add(this.rbLinear);
            this.gbGeneralSettings.Controls.Add(this.rbRotary);
            resources.ApplyResources(this.gbGeneralSettings, "gbGeneralSettings");
            this.gbGeneralSettings.Name = "gbGeneralSettings";
            this.gbGeneralSettings.TabStop = false;
            // 
            // gbRotarySettings
            // 
            this.gbRotarySettings.Controls.Add(this.lbModuloValue);
            this.gbRotarySettings.Controls.Add(this.tbPositionPeriod);
            resources.ApplyResources(this.gbRotarySettings, "gbRotarySettings");
            this.gbRotarySettings.Name = "gbRotarySettings";
            this.gbRotarySettings.TabStop = false;
            // 
            // lbModuloValue
            // 
            resources.ApplyResources(this.lbModuloValue, "lbModuloValue");
            this.lbModuloValue.Name = "lbModuloValue";
            // 
            // tbPositionPeriod
            // 
            this.epPositionPeriod.SetIconAlignment(this.tbPositionPeriod, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tbPositionPeriod.IconAlignment"))));
            resources.ApplyResources(this.tbPositionPeriod, "tbPositionPeriod");
            this.tbPositionPeriod.Name = "tbPositionPeriod";
            this.tbPositionPeriod.TextChanged += new System.EventHandler(this._ehDataChanged);
            // 
            // rbLinear
            // 
            resources.ApplyResources(this.rbLinear, "rbLinear");
            this.rbLinear.Name = "rbLinear";
            this.rbLinear.CheckedChanged += new System.EventHandler(this._ehDataChanged);
            // 
            // rbRotary
            // 
            resources.ApplyResources(this.rbRotary, "rbRotary");
            this.rbRotary.Name = "rbRotary";
            this.rbRotary.CheckedChanged += new System.EventHandler(this._ehDataChanged);
            // 
            // gbScaling
            // 
            this.gbScaling.Controls.Add(this.m_scalingSettings);
            resources.ApplyResources(this.gbScaling, "gbScaling");
            this.gbScaling.Name = "gbScaling";
            this.gbScaling.TabStop = false;
            // 
            // m_scalingSettings
            // 
            resources.ApplyResources(this.m_scalingSettings, "m_scalingSettings");
            this.m_scalingSettings.Name = "m_scalingSettings";
            // 
            // gbMapping
            // 
            resources.ApplyResources(this.gbMapping, "gbMapping");
            this.gbMapping.Controls.Add(this.m_mappingControl);
            this.gbMapping.Name = "gbMapping";
            this.gbMapping.TabStop = false;
            // 
            // m_mappingControl
            // 
            resources.ApplyResources(this.m_mappingControl, "m_mappingControl");
            this.m_mappingControl.Name = "m_mappingControl";
            // 
            // gbVelocityRamp
            // 
            this.gbVelocityRamp.Controls.Add(this.rbVelSin2);
            this.gbVelocityRamp.Controls.Add(this.rbVelTrapez);
            resources.ApplyResources(this.gbVelocityRamp, "gbVelocityRamp");
            this.gbVelocityRamp.Name = "gbVelocityRamp";
            this.gbVelocityRamp.TabStop = false;
            // 
            // rbVelSin2
            // 
            resources.ApplyResources(this.rbVelSin2, "rbVelSin2");
            this.rbVelSin2.Name = "rbVelSin2";
            this.rbVelSin2.CheckedChanged += new System.EventHandler(this._ehDataChanged);
            // 
            // rbVelTrapez
            // 
            resources.ApplyResources(this.rbVelTrapez, "rbVelTrapez");
            this.rbVelTrapez.Name = "rbVelTrapez";
            this.rbVelTrapez.CheckedChanged += new System.EventHandler(this._ehDataChanged);
            // 
            // m_gpOnline
            // 
            resources.ApplyResources(this.m_gpOnline, "m_gpOnline");
            this.m_gpOnline.Controls.Add(this.m_onlineControl);
            this.m_gpOnline.Name = "m_gpOnline";
            this.m_gpOnline.TabStop = false;
            // 
            // m_onlineControl
            // 
            resources.ApplyResources(this.m_onlineControl, "m_onlineControl");
            this.m_onlineControl.Name = "m_onlineControl";
            // 
            // epPositionPeriod
            // 
            this.epPositionPeriod.ContainerControl = this;
            // 
            // SoftMotionLightPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_gpOnline);
            this.Controls.Add(this.gbVelocityRamp);
            this.Controls.Add(this.gbMapping);
            this.Controls.Add(this.gbScaling);
            this.Controls.Add(this.gbGeneralSettings);
            this.Name = "SoftMotionLightPage";
            this.gbGeneralSettings.ResumeLayout(false);
            this.gbRotarySettings.ResumeLayout(false);
            this.gbRotarySettings.PerformLayout();
            this.gbScaling.ResumeLayout(false);
            this.gbMapping.ResumeLayout(false);
            this.gbVelocityRamp.ResumeLayout(false);
            this.m_gpOnline.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.epPositionPeriod)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region designer variables
        private System.Windows.Forms.GroupBox gbGeneralSettings;
        private System.Windows.Forms.RadioButton rbLinear;
        private System.Windows.Forms.RadioButton rbRotary;
        private System.Windows.Forms.GroupBox gbRotarySettings;
        private System.Windows.Forms.Label lbModuloValue;
        private System.Windows.Forms.TextBox tbPositionPeriod;
        private System.Windows.Forms.GroupBox gbScaling;
        private System.Windows.Forms.GroupBox gbMapping;
        private System.Windows.Forms.GroupBox gbVelocityRamp;
        private System.Windows.Forms.RadioButton rbVelSin2;
        private System.Windows.Forms.RadioButton rbVelTrapez;
        private IContainer components;
        private GroupBox m_gpOnline;
        /// <summary>
        /// Shows validation errors next to the position period text box; CheckIfInputsCorrect sets
        /// it.
        /// </summary>
        private ErrorProvider epPositionPeriod;
        private ScalingSettings_Full m_scalingSettings;
        private MappingControl m_mappingControl;
        private OnlineControlSML m_onlineControl;
        #endregion
    }
}
