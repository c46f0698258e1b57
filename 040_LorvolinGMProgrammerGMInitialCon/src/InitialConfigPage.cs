/*
 * Shows two host parameters of a device connector in an editor page: a decimal-places choice from
 * 0 to 6 stored in parameter 1, and a no-homing-required flag stored in parameter 2 as "TRUE" or
 * "FALSE". The constructor fills the combo box and loads the stored values before it binds the
 * change handlers, so loading does not write values back. Changing decimal places runs the
 * soft-limit and scaling checks in MotionAxisParameter. If a check fails, the user must confirm;
 * after confirmation, parameter 1 is written, and parameters 11 and 12 are written as well when
 * the scaling check passed. All parameter reads and writes go through GetParameter.
 */
using System;
using System.Text;
using _3S.ElreVia.DeviceObject;

using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System.Linq;

namespace Lorvolin.GMProgrammer.GMInitialConfiguration
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.DeviceEditor;

    using _3S.ElreVia.DeviceObject;
    using _3S.ElreVia.Core.Commands;

    public partial class InitialConfigPage : UserControl, IEditorPage, IVisibleEditor
    {
        public IConnectorEditor Editor { get; set; }

        /// <summary>
        /// The items are "0" through "6" in order, so the selected index equals the number shown;
        /// for example, index 3 is item "3".
        /// </summary>
        public int DecimalPlaces {
            get {
                return cobDecimalPlaces.SelectedIndex;
            }
        }

        readonly string PAGE_IDENTIFIER = "CustomizedInitialConfigurationPage";
        /// <summary>
        /// The order matters: the combo box needs its items before LoadData can select one, and the
        /// handlers are bound last so the values set by LoadData do not write back.
        /// </summary>
        public InitialConfigPage(IConnectorEditor editor)
        {
            InitializeComponent();

            Editor = editor;
            SetupCombobox();
            LoadData();
            HandleEvent(true);
        }

        private void InitialConfigPage_Load(object sender, EventArgs e)
        {

        }

        #region Properties of IEditorPage.

        public string PageName
        {
            get { return Resources.InitialConfigPage_Title; }
        }

        public System.Drawing.Icon Icon
        {
            get { return null; }
        }

        public Control Control
        {
            get { return this; ; }
        }

        public bool IsHidden { get; set; }

        public bool HasOnlineMode
        {
            get { return true; }
        }

        public string PageIdentifier
        {
            get { return PAGE_IDENTIFIER; }
        }

        #endregion

        /// <summary>
        /// Passing false detaches both handlers, so code can set the controls without writing to
        /// the connector; passing true attaches them again.
        /// </summary>
        private void HandleEvent(bool bindEvent)
        {
            if (bindEvent)
            {
                cobDecimalPlaces.SelectedIndexChanged += cobDecimalPlaces_SelectedIndexChanged;
                chkNoHomingRequiredAxis.CheckedChanged += chkNoHomingRequiredAxis_CheckedChanged;
            }
            else
            {
                cobDecimalPlaces.SelectedIndexChanged -= cobDecimalPlaces_SelectedIndexChanged;
                chkNoHomingRequiredAxis.CheckedChanged -= chkNoHomingRequiredAxis_CheckedChanged;
            }
        }

        private void SetupCombobox()
        {
            cobDecimalPlaces.Items.Clear();
            for (int i = 0; i <= 6; i++)
            {
                cobDecimalPlaces.Items.Add(i.ToString());
            }
            // Index 0 is the default shown when parameter 1 is missing or holds a value that is
            // not in the list.
            cobDecimalPlaces.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads with bToModify false; when a parameter is absent, its control keeps its current
        /// state.
        /// </summary>
        private void LoadData()
        {
            IParameter tempParameter = null;

            // Set filled value for decimal places.
            if ((tempParameter = GetParameter(1L, false)) != null)
            {
                int decimalPlaces;
                if (int.TryParse(tempParameter.Value, out decimalPlaces))
                {
                    // A stored "4" parses to 4 and selects item "4"; a stored "9" or "abc" leaves
                    // the selection unchanged.
                    if (this.cobDecimalPlaces.Items.Contains(decimalPlaces.ToString()))
                    {
                        this.cobDecimalPlaces.SelectedItem = decimalPlaces.ToString();
                    }
                }
            }

            // Set filled value for noHomingRequiredAxis.
            if ((tempParameter = GetParameter(2L, false)) != null)
            {
                // The match ignores case, so "true" or "True" checks the box, and any other text
                // clears it.
                chkNoHomingRequiredAxis.Checked = tempParameter.Value.ToUpper().Equals("TRUE") ? true : false;
            }
        }

        private void cobDecimalPlaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            var blnCheckSoftLimit = false;
            var blnCheckScalingFactor = false;

            IParameter paraToModify = null;

            try
            {
                // Get Check Result for SoftLimit
                blnCheckSoftLimit = MotionAxisParameter.CheckSoftLimit(cobDecimalPlaces.SelectedIndex);

                // Get Check Result for Scaling factor and calculated value.
                double decimalValue, scalingFactor;
                // Gives back, through its out values, the value and factor to store; these are
                // used only when this check passes.
                blnCheckScalingFactor = MotionAxisParameter.CheckScalingFactor(cobDecimalPlaces.SelectedIndex, out decimalValue, out scalingFactor);

                if (!blnCheckSoftLimit || !blnCheckScalingFactor)
                {
                    StringBuilder strMessage = new StringBuilder();
                    if (!blnCheckScalingFactor)
                    {
                        strMessage.AppendLine(Resources.MSG_INFORMATION_SCALING);
                    }

                    if (!blnCheckSoftLimit)
                    {
                        strMessage.AppendLine(Resources.MSG_INFORMATION_SOFTLIMIT);
                    }

                    string strPromptMessage = string.Format(Resources.MSG_CONFIRM_CHANGE_DECIMAL_PLACES, strMessage.ToString());
                    // Answering No detaches the handlers, reloads the stored value, and reattaches
                    // them, so restoring the old selection does not start this handler again.
                    if (_3S.ElreVia.Core.SystemInstances.Engine.MessageService.Prompt(strPromptMessage, PromptChoice.YesNo, PromptResult.Yes) == PromptResult.No)
                    {
                        HandleEvent(false);
                        LoadData();
                        HandleEvent(true);
                        return;
                    }
                    else
                    {
                        // Clear all error information
                        List<EditControlInfo> lstScalingControlInfo = MotionAxisParameter.GetScalingEditControls().Where(p => p.MotorType == MotionAxisParameter.GetMotorType() && !string.IsNullOrEmpty(p.ErrorProvider.GetError(p.TextBox))).ToList();
                        // Only edit boxes for the current motor type or axis type that show an
                        // error are chosen; scaling boxes are reset to "1", and soft-limit boxes
                        // are emptied.
                        List<EditControlInfo> lstSoftLimitControlInfo = MotionAxisParameter.GetSoftLimitEditControls().Where(p => p.AxisType == MotionAxisParameter.GetAxisType() && !string.IsNullOrEmpty(p.ErrorProvider.GetError(p.TextBox))).ToList();

                        lstScalingControlInfo.ForEach(p =>
                        {
                            p.ErrorProvider.SetError(p.TextBox, string.Empty);
                            p.TextBox.Text = "1";
                        });

                        lstSoftLimitControlInfo.ForEach(p =>
                        {
                            p.ErrorProvider.SetError(p.TextBox, string.Empty);
                            p.TextBox.Text = string.Empty;
                        });
                    }
                }

                    // This is reached when both checks pass or when the user confirmed the change,
                    // and it stores the selected text, such as "3".
                    if ((paraToModify = GetParameter(1L, true)) != null)
                    {
                        paraToModify.Value = cobDecimalPlaces.SelectedItem.ToString();
                    }

                    // Parameters 11 and 12 are updated only when the scaling check succeeded;
                    // otherwise they keep their old values.
                    if (blnCheckScalingFactor)
                    {
                        if ((paraToModify = GetParameter(11L, true)) != null)
                        {
                            paraToModify.Value = decimalValue.ToString();
                        }

                        if ((paraToModify = GetParameter(12L, true)) != null)
                        {
                            paraToModify.Value = scalingFactor.ToString();
                        }
                    }
            }
            catch (Exception ex)
            {
                // Any exception from the checks or the writes is only written to debug output, so
                // the selection can stay changed even if some parameters were not written.
                Debug.WriteLine("cobDecimalPlaces_SelectedIndexChanged エラー: " + ex.Message);
            }
        }

        private void chkNoHomingRequiredAxis_CheckedChanged(object sender, EventArgs e)
        {
            IParameter paraToModify = GetParameter(2L, true);

            if (paraToModify != null)
            {
                // Writes the uppercase form that LoadData compares against.
                paraToModify.Value = chkNoHomingRequiredAxis.Checked ? "TRUE" : "FALSE";
            }
        }

        /// <summary>
        /// Gets the specified parameter
        /// </summary>
        /// <param name="parameterId">The ID of the parameter</param>
        /// <param name="bToModify">Whether getting the parameter to modify</param>
        /// <returns>The specified IParameter with the parameter ID. It returns null when there is not the parameter.</returns>
        public IParameter GetParameter(long parameterId, bool bToModify = false)
        {
            // The connector is requested in modify mode only when the caller writes; reads pass
            // false.
            IConnector connector = this.Editor.ConnectorEditorFrame.GetConnector(this.Editor.ConnectorId, bToModify);
            if (connector != null)
            {
                // Returns null both when there is no connector and when the connector's host
                // parameter set lacks the ID, so every caller checks for null.
                if (connector.HostParameterSet.Contains(parameterId))
                {
                    IParameter parameter = connector.HostParameterSet.GetParameter(parameterId);

                    return parameter;
                }
            }

            return null;
        }
    }
}
