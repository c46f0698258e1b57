/*
 * A user control with one name text box that the host validates by calling Validate, which rejects
 * text failing the common identifier check and reports a resource message and the text box as the
 * failed control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMTaskEditor
{
    public class GMTaskWizardPage : UserControl, _3S.ElreVia.Core.Views.IValidateableControl
    {
        private TextBox TextBoxName;
        private Label LabelName;
        private IContainer components = null;

        public GMTaskWizardPage()
        {
            InitializeComponent();
        }

        #region IValidateableControl メンバ

        public Control ObjectNameControl
        {
            get
            {
                return TextBoxName;
            }
        }

        /// <summary>
        /// Fills both ref outputs only on failure and returns false; on success it leaves them as
        /// passed and returns true.
        /// </summary>
        public bool Validate(ref string stMessage, ref Control failedControl)
        {
            if (!GMCommonUtil.IsValidIdentifier(TextBoxName.Text, false, false, false, false))
            {
                stMessage = Resources.MSG_INVALID_NAME;
                failedControl = ObjectNameControl;

                return false;
            }

            return true;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each child's settings are applied from the resources, then layout resumes after both are
        /// added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GMTaskWizardPage));
            TextBoxName = new TextBox();
            LabelName = new Label();
            this.SuspendLayout();
            resources.ApplyResources(TextBoxName, "TextBoxName");
            TextBoxName.Name = "TextBoxName";
            resources.ApplyResources(LabelName, "LabelName");
            LabelName.Name = "LabelName";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(LabelName);
            this.Controls.Add(TextBoxName);
            this.Name = "GMTaskWizardPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
