/*
 * Shows and edits a motion device's scaling and I/O mapping settings. ReadParams reads the host
 * parameter set through the context's connector. It uses the scaling-in-drive and linear-motor
 * flags to choose which of three scaling editors to show, then refreshes the mapping control. The
 * motor-type radio buttons write the linear-motor flag back through a writable connector.
 * SoftMotionService holds a connector from the same context and forwards every mapping request to
 * the static SoftMotion editor together with that connector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.Core.OnlineHelp;
using _3S.ElreVia;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
	[AssociatedOnlineHelpTopic("elrevia_softmotion.chm::/_sm_edt_drive_scaling_mapping.htm")]
	internal class ScalingMappingPage : UserControl, ISMEditorPage, IEditorPage, IEditorPageAppearance
    {
        private ISMDeviceContext m_smc;
        /// <summary>
        /// Set while ReadParams loads values, so the radio buttons' CheckedChanged handler and any
        /// nested ReadParams call return at once instead of writing back the values being loaded.
        /// </summary>
        private bool _bUpdatingData = false;

        public ScalingMappingPage(ISMDeviceContext smc)
        {
            InitializeComponent();

            m_smc = smc;

            // The editors receive the GetConnector method itself rather than a connector, so they
            // fetch one whenever they need it.
            m_scalingSettingsFull.Initialize(m_smc.GetConnector);
            m_scalingSettingsLinear.Initialize(m_smc.GetConnector);
            m_scalingSettingsDrive.Initialize(m_smc.GetConnector);

            // The service fetches its connector with false once, at construction, and keeps it
            // until RequestWritableConnector replaces it.
            m_mappingControl.Initialize(new SoftMotionService(m_smc));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        // Required designer variable.
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Forms Designer.
        // It can be modified using the Windows Forms Designer.
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScalingMappingPage));
            this.gbMapping = new System.Windows.Forms.GroupBox();
            this.m_mappingControl = new _3S.ElreVia.DeviceEditorSoftMotion.MappingControl();
            this.tlScaling = new System.Windows.Forms.TableLayoutPanel();
            this.gbScaling = new System.Windows.Forms.GroupBox();
            this.m_scalingSettingsDrive = new _3S.ElreVia.DeviceEditorSoftMotion.ScalingSettings_ScalingInDrive();
            this.m_scalingSettingsLinear = new _3S.ElreVia.DeviceEditorSoftMotion.ScalingSettings_Linear();
            this.m_scalingSettingsFull = new _3S.ElreVia.DeviceEditorSoftMotion.ScalingSettings_Full();
            this.gbMotorType = new System.Windows.Forms.GroupBox();
            this.rbLinear = new System.Windows.Forms.RadioButton();
            this.rbRotary = new System.Windows.Forms.RadioButton();
            this.layoutRows = new System.Windows.Forms.TableLayoutPanel();
            this.gbMapping.SuspendLayout();
            this.tlScaling.SuspendLayout();
            this.gbScaling.SuspendLayout();
            this.gbMotorType.SuspendLayout();
            this.layoutRows.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMapping
            // 
            this.gbMapping.Controls.Add(this.m_mappingControl);
            resources.ApplyResources(this.gbMapping, "gbMapping");
            this.gbMapping.Name = "gbMapping";
            this.gbMapping.TabStop = false;
            // 
            // m_mappingControl
            // 
            resources.ApplyResources(this.m_mappingControl, "m_mappingControl");
            this.m_mappingControl.Name = "m_mappingControl";
            // 
            // tlScaling
            // 
            this.tlScaling.Controls.Add(this.gbMotorType, 0, 0);
            this.tlScaling.Controls.Add(this.gbScaling, 1, 0);
            resources.ApplyResources(this.tlScaling, "tlScaling");
            this.tlScaling.Name = "tlScaling";
            // 
            // gbScaling
            // 
            this.gbScaling.Controls.Add(this.m_scalingSettingsFull);
            this.gbScaling.Controls.Add(this.m_scalingSettingsLinear);
            this.gbScaling.Controls.Add(this.m_scalingSettingsDrive);
            resources.ApplyResources(this.gbScaling, "gbScaling");
            this.gbScaling.Name = "gbScaling";
            this.gbScaling.TabStop = false;
            // 
            // m_scalingSettingsDrive
            // 
            resources.ApplyResources(this.m_scalingSettingsDrive, "m_scalingSettingsDrive");
            this.m_scalingSettingsDrive.Name = "m_scalingSettingsDrive";
            // 
            // m_scalingSettingsLinear
            // 
            resources.ApplyResources(this.m_scalingSettingsLinear, "m_scalingSettingsLinear");
            this.m_scalingSettingsLinear.Name = "m_scalingSettingsLinear";
            // 
            // m_scalingSettingsFull
            // 
            resources.ApplyResources(this.m_scalingSettingsFull, "m_scalingSettingsFull");
            this.m_scalingSettingsFull.Name = "m_scalingSettingsFull";
            // 
            // gbMotorType
            // 
            this.gbMotorType.Controls.Add(this.rbRotary);
            this.gbMotorType.Controls.Add(this.rbLinear);
            this.gbMotorType.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.gbMotorType, "gbMotorType");
            this.gbMotorType.Name = "gbMotorType";
            this.gbMotorType.TabStop = false;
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
            // layoutRows
            // 
            resources.ApplyResources(this.layoutRows, "layoutRows");
            this.layoutRows.Controls.Add(this.tlScaling, 0, 0);
            this.layoutRows.Controls.Add(this.gbMapping, 0, 1);
            this.layoutRows.Name = "layoutRows";
            // 
            // ScalingMappingPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.layoutRows);
            this.Name = "ScalingMappingPage";
            this.gbMapping.ResumeLayout(false);
            this.tlScaling.ResumeLayout(false);
            this.gbScaling.ResumeLayout(false);
            this.gbMotorType.ResumeLayout(false);
            this.layoutRows.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel layoutRows;
        private System.Windows.Forms.TableLayoutPanel tlScaling;
        private System.Windows.Forms.GroupBox gbMotorType;
        public System.Windows.Forms.RadioButton rbRotary;
        public System.Windows.Forms.RadioButton rbLinear;
        private System.Windows.Forms.GroupBox gbScaling;
        private ScalingSettings_Full m_scalingSettingsFull;
        private ScalingSettings_Linear m_scalingSettingsLinear;
        private ScalingSettings_ScalingInDrive m_scalingSettingsDrive;
        private System.Windows.Forms.GroupBox gbMapping;
        private MappingControl m_mappingControl;
        #endregion

        #region ISMEditorPage Members
        public void ReadParams()
        {
            if (_bUpdatingData)
                return;

            // Uses false, unlike the true passed by RequestWritableConnector. With no connector
            // nothing is loaded and the update flag is left clear.
            var connector = m_smc.GetConnector(false);
            if (connector == null)
				return;

            _bUpdatingData = true;            

			// scaling in drive
			//
            var params_acc = new ParamAccessor(connector.HostParameterSet);
			var param_section = connector.HostParameterSet.GetParameter(DeviceParameter.SCALINGSETTINGSINDRIVE);
			// A missing parameter counts as false, so the drive editor stays hidden.
			var scaling_in_drive = param_section != null && ParamAccessor.ToBool(param_section.Value);

            m_scalingSettingsDrive.Visible = scaling_in_drive;
            m_scalingSettingsDrive.Enabled = scaling_in_drive;

            // rotary or linear?
            var param_isLinear = connector.HostParameterSet.GetParameter(DeviceParameter.ISLINEARMOTOR);
            var is_linear = param_isLinear != null && ParamAccessor.ToBool(param_isLinear.Value);
            // Setting both buttons raises CheckedChanged, which _ehDataChanged ignores because the
            // update flag is set.
            rbLinear.Checked = is_linear;
            rbRotary.Checked = !is_linear;

			// scaling
            //
			bool full_set_available = m_scalingSettingsFull.RequiredParametersPresent();
			bool linear_set_available = m_scalingSettingsLinear.RequiredParametersPresent();

			// A rotary motor with the full set present and no drive scaling shows the full group.
			// A linear motor with the linear set present shows the linear group. Scaling in the
			// drive hides both.
			bool show_full_setting_group = full_set_available && !scaling_in_drive && !is_linear;
			bool show_linear_setting_group = (linear_set_available && !scaling_in_drive) && is_linear;

			m_scalingSettingsFull.Visible = show_full_setting_group;
			m_scalingSettingsFull.Enabled = show_full_setting_group;

			m_scalingSettingsLinear.Visible = show_linear_setting_group;
			m_scalingSettingsLinear.Enabled = show_linear_setting_group;

			// Only one editor reads its parameters, and drive scaling is checked first.
			if (scaling_in_drive)
			{
				m_scalingSettingsDrive.ReadParams();
			}
			else if (show_full_setting_group)
			{
				m_scalingSettingsFull.ReadParams();
			}
			else if (show_linear_setting_group)
			{
				m_scalingSettingsLinear.ReadParams();
			}

			// The whole box is hidden when no editor applies, for example a linear motor whose
			// linear parameter set is absent.
			gbScaling.Visible = show_full_setting_group || scaling_in_drive || show_linear_setting_group;

			// Mapping
			//
			m_mappingControl.ReadParams();
			// Mappings are read first, so visibility reflects what the control just loaded.
			gbMapping.Visible = m_mappingControl.HasMappings();
            _bUpdatingData = false;
        }
        #endregion		
	
        #region		
		// the motor type has changed, store whether a linear motor is used
		private void _ehDataChanged(object sender, EventArgs e)
		{
			if (_bUpdatingData)
				return;

			// Uses true because this handler may add a parameter and then write it.
			var connector = m_smc.GetConnector(true);
			ParamAccessor params_acc = new ParamAccessor(connector.HostParameterSet);

			// Creates the BOOL parameter with read-write access when the device lacks it, so
			// SetBool has a target.
			if (!params_acc.Contains(DeviceParameter.ISLINEARMOTOR))
			{
				connector.HostParameterSet.AddParameter(DeviceParameter.ISLINEARMOTOR, DeviceParameter.ISLINEARMOTOR_NAME, AccessRight.Read, AccessRight.ReadWrite, ChannelType.None, DeviceParameter.ISLINEARMOTOR_TYPE);
			}


			// Both buttons route here, so one click runs this twice, once for the button that
			// unchecks and once for the one that checks. Each run stores the same rbLinear.Checked
			// value.
			params_acc.SetBool(DeviceParameter.ISLINEARMOTOR, rbLinear.Checked);
		}
		
		#endregion
		
		#region IEditorPage Members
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
			get { return Strings.ScalingMappingPageName; }
		}

		public string PageIdentifier
		{
			get { return "SM_ScalingMapping"; }
		}
		#endregion
    }

    /// <summary>
    /// Every forwarded call uses whichever connector is current, so calling
    /// RequestWritableConnector first makes later table writes use the writable connector.
    /// </summary>
    class SoftMotionService : ISoftMotionService
    {
		IConnector m_con;
        ISMDeviceContext m_smc;

        public SoftMotionService(ISMDeviceContext smc)
        {
            m_smc = smc;
            m_con = m_smc.GetConnector(false);
        }
        
        public void RequestWritableConnector()
        {
            m_con = m_smc.GetConnector(true);
        }
 
		#region ISoftMotionService Members

		public IConnector Connector { get { return m_con; } }

		public int SetMappingTable(string sTableName, uint uiParamBase, DataGridView dgv)
        {
			return APEnvironment.StaticSoftMotionEditor.SetMappingTable(m_con, sTableName, uiParamBase, dgv);
        }

		public void UpdateMappingTable(DataGridView dgvInputs, DataGridView dgvOutputs, ref int iNumberInputs, ref int iNumberOutputs)
        {
			APEnvironment.StaticSoftMotionEditor.UpdateMappingTable(m_con, dgvInputs, dgvOutputs, ref iNumberInputs, ref iNumberOutputs);
        }

		public void ReadParamsFromMappingTable(int iNumberParams, uint uiParamBase, DataGridView dgv)
        {
			APEnvironment.StaticSoftMotionEditor.ReadParamsFromMappingTable(m_con, iNumberParams, uiParamBase, dgv);
        }

		public void ReadMappingParamsFromConfig(int iNumberParams, uint uiParamBase, DataGridView dgv)
        {
			APEnvironment.StaticSoftMotionEditor.ReadMappingParamsFromConfig(m_con, iNumberParams, uiParamBase, dgv);
        }

		public IEnumerable<Core.Messages.IMessage> DoAutoMapping()
		{
			// Auto-mapping also receives the context's connector editor frame alongside the
			// connector.
			return APEnvironment.StaticSoftMotionEditor.DoAutoMapping(m_smc.GetConnectorEditorFrame(), m_con);
		}

		#endregion
	}
}
