using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMDigitalIO.DigitalIO
{
    /// <summary>
    /// デジタル入出力ユニット設定画面（入力時定数）
    /// </summary>
    internal class DGIOPage : UserControl, IEditorPage, IPrintableEx
    {
        /// <summary>
        /// Identifier of the sub-element that holds the input time constant inside the slot
        /// device's parameter.
        /// </summary>
        private const string INPUTTIMECONSTANT = "ExUnitCfg_t_InCnst";
        /// <summary>
        /// The stored value is the list index, so only 0 to 7 are valid. It also bounds the
        /// resource names read in the constructor, TCIO_VALUE_InputTimeConstant_0 to _7.
        /// </summary>
        private const int INPUTTIMECONSTANTCOUNT = 8;

        private IConnectorEditor editor;
        private readonly Label lblInputTimeConstant = new Label();
        private readonly ComboBox cboInputTimeConstant = new ComboBox();

        internal DGIOPage()
        {
            lblInputTimeConstant.Text = Resources.TCIO_DISPLAY_NAME_INPUT_TIME_CONSTANT;
            lblInputTimeConstant.Location = new Point(8, 11);
            lblInputTimeConstant.AutoSize = true;
            cboInputTimeConstant.DropDownStyle = ComboBoxStyle.DropDownList;
            cboInputTimeConstant.Location = new Point(160, 8);
            cboInputTimeConstant.Width = 200;
            for (int i = 0; i < INPUTTIMECONSTANTCOUNT; i++)
            {
                // Item i stands for the stored value i, because Save writes back the selected
                // index as text.
                cboInputTimeConstant.Items.Add(Resources.ResourceManager.GetString("TCIO_VALUE_InputTimeConstant_" + i));
            }
            Controls.Add(lblInputTimeConstant);
            Controls.Add(cboInputTimeConstant);
            Name = "DGIOPage";
        }

        #region IEditorPage member
        public string PageName
        {
            get
            {
                // Device type and upper-cased id form the lookup key. Any device not mapped to
                // "64IN", or not mapped at all, gets the 32IN32OUT title.
                IDeviceIdentification identification = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false).GetDeviceObject().DeviceIdentification;
                var key = Tuple.Create(identification.Type, identification.Id.ToUpper());
                if (GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY.ContainsKey(key) && GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY[key] == "64IN")
                {
                    return Resources.TEXP_TITLE_PAGE_NAME_64IN;
                }
                return Resources.TEXP_TITLE_PAGE_NAME_32IN32OUT;
            }
        }

        public Icon Icon
        {
            get { return null; }
        }

        public Control Control
        {
            get { return this; }
        }
        #endregion

        #region IPrintableEx member
        IPrintPainterEx IPrintableEx.CreatePrintPainter(long nPosition, int nLength)
        {
            return new DGIOPrintPainter(this);
        }
        #endregion

        internal void SetEditor(IConnectorEditor connectorEditor)
        {
            editor = connectorEditor;
            Reload();
        }

        /// <summary>
        /// 入力時定数を表示する。パラメータがなければ未選択
        /// </summary>
        internal void Reload()
        {
            IDataElement element = GetInputTimeConstant(false);
            int value;
            // A missing element, a non-numeric value, or a number outside 0..7 leaves nothing
            // selected, because SelectedIndex would throw for an out-of-range index.
            cboInputTimeConstant.SelectedIndex = element != null && int.TryParse(element.Value, out value) && value >= 0 && value < INPUTTIMECONSTANTCOUNT ? value : -1;
        }

        /// <summary>
        /// 変更があった場合だけ書き込む
        /// </summary>
        internal void Save(bool bCommit)
        {
            // Nothing selected means no valid value was read, so the stored value is left as it
            // is.
            if (cboInputTimeConstant.SelectedIndex < 0)
            {
                return;
            }
            IDataElement element = GetInputTimeConstant(true);
            string value = cboInputTimeConstant.SelectedIndex.ToString();
            // The value is assigned only when it differs, so an unchanged parameter is never
            // touched.
            if (element != null && element.Value != value)
            {
                element.Value = value;
            }
        }

        internal string[] GetParamForPrinter()
        {
            // Two cells, label and selected text, for the print painter; the text is empty when
            // nothing is selected.
            return new string[] { lblInputTimeConstant.Text + ":", cboInputTimeConstant.Text };
        }

        private IDataElement GetInputTimeConstant(bool bToModify)
        {
            // Gives null while no editor is set, so Reload and Save do nothing before SetEditor.
            IConnector connector = editor?.ConnectorEditorFrame?.GetConnector(editor.ConnectorId, bToModify);
            if (connector == null || connector.HostParameterSet == null)
            {
                return null;
            }
            IDeviceIdentification identification = connector.GetDeviceObject().DeviceIdentification;
            var key = Tuple.Create(identification.Type, identification.Id.ToUpper());
            // The device must map to a parameter id, and that id must exist in the host parameter
            // set.
            if (!GMProgrammerDefine.SLOTDEVICEPARAMETERIDDICTIONARY.ContainsKey(key) || !connector.HostParameterSet.Contains(GMProgrammerDefine.SLOTDEVICEPARAMETERIDDICTIONARY[key]))
            {
                return null;
            }
            IParameter parameter = connector.HostParameterSet.GetParameter(GMProgrammerDefine.SLOTDEVICEPARAMETERIDDICTIONARY[key]);
            if (parameter == null || !parameter.HasSubElements)
            {
                return null;
            }
            // The first sub-element with the matching identifier is used.
            foreach (IDataElement element in parameter.SubElements)
            {
                if (element.Identifier == INPUTTIMECONSTANT)
                {
                    return element;
                }
            }
            return null;
        }
    }
}
