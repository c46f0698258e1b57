using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMTaskEditor.Properties;

namespace Lorvolin.GMProgrammer.GMTaskEditor.RTEXParameter
{
    /// <summary>
    /// RTEX parameter page: the communication cycle of the RTEX mapping connector.
    /// </summary>
    internal class RTEXParameterPage : UserControl, IEditorPage
    {
        #region Member

        /// <summary>
        /// Host parameter of the communication cycle (IEC base-2 literal, e.g. "2#11").
        /// </summary>
        private const long COMMUNICATIONCYCLE_PARAMETER_ID = 2231369730L;

        private readonly ConnectorEditor editor;
        private readonly Label lblCommunicationCycle = new Label();
        private readonly TextBox txtCommunicationCycle = new TextBox();

        #endregion Member

        #region Constructor

        internal RTEXParameterPage(ConnectorEditor editor)
        {
            this.editor = editor;

            lblCommunicationCycle.Text = Resources.RTEXCommunicationCycle;
            lblCommunicationCycle.Location = new Point(8, 11);
            lblCommunicationCycle.AutoSize = true;
            txtCommunicationCycle.Location = new Point(160, 8);
            txtCommunicationCycle.Width = 120;
            Controls.Add(lblCommunicationCycle);
            Controls.Add(txtCommunicationCycle);
            Name = "RTEXParameterPage";
        }

        #endregion Constructor

        #region IEditorPage

        public string PageName
        {
            get { return GMCommon.Properties.Resources.RTEXParameterPageName; }
        }

        public Control Control
        {
            get { return this; }
        }

        #endregion IEditorPage

        /// <summary>
        /// Shows the stored value; without the parameter the field stays empty.
        /// </summary>
        public void Reload()
        {
            IParameter parameter = GetCommunicationCycle(false);
            txtCommunicationCycle.Text = parameter != null ? parameter.Value : string.Empty;
        }

        /// <summary>
        /// Writes the field back only when it differs from the stored value.
        /// </summary>
        public void Save(bool bCommit)
        {
            IParameter parameter = GetCommunicationCycle(true);
            if (parameter != null && parameter.Value != txtCommunicationCycle.Text)
            {
                parameter.Value = txtCommunicationCycle.Text;
            }
        }

        /// <summary>
        /// The label and the value, printed as one line.
        /// </summary>
        internal string[] GetParamForPrinter()
        {
            return new string[] { lblCommunicationCycle.Text, txtCommunicationCycle.Text };
        }

        private IParameter GetCommunicationCycle(bool bToModify)
        {
            if (editor.ConnectorEditorFrame == null)
            {
                return null;
            }

            IConnector connector = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, bToModify);
            if (connector == null || connector.HostParameterSet == null)
            {
                return null;
            }

            return connector.HostParameterSet.GetParameter(COMMUNICATIONCYCLE_PARAMETER_ID);
        }
    }
}
