/*
 * Dialog that asks for a folder and a name for a new control file. The full path is the name
 * without extension plus ".html5control.xml" inside that folder. The folder list comes from
 * recently used folders and falls back to the user's documents folder. Until the user types a name
 * of their own, the name box holds the first untitled name not yet taken in the folder. OK is
 * enabled only when both fields are filled, the folder exists and the file does not. On OK the
 * folder is checked again, an existing file needs a Yes, and the folder is saved as recent.
 */
using System;
using System.IO;
using System.Windows.Forms;
using _3S.ElreVia.Controls.Common;
using _3S.ElreVia.Core;
using _3S.ElreVia.VisualToolsUtilities;

namespace PELTELOR.Html5ControlEditor.Editor
{
    public class NewHtml5ControlDlg : Form
    {
        #region Fields

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Button _ok;
        private Button _cancel;
        private ComboBox _location;
        private Button _selectLocation;
        private TextBox _name;
        private Label label2;
        private Label label1;
        private Label _divider;
        private ErrorProvider _errorProvider;
        private FolderBrowserDialog _folderBrowser;
        /// <summary>
        /// Set once the name differs from the generated default. From then on UpdateControlStates
        /// stops overwriting the name.
        /// </summary>
        private bool _manuallyModified;
        #endregion

        #region Ctor

        public NewHtml5ControlDlg()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var factors = _3S.ElreVia.VisualToolsUtilities.ScalingMeasuringForm.ScalingFactors;
            // A base of 1327 by 264 is scaled by the display factors, so a factor of 1.5 caps the
            // dialog at 1990 by 396.
            this.MaximumSize = new System.Drawing.Size((int)(1327 * factors.Width), (int)(264 * factors.Height));
        }
        #endregion

        #region Properties

        public string Path
        {
            get
            {
                // Name "Button.xml" in folder "C:\Ctl" gives "C:\Ctl\Button.html5control.xml",
                // because any typed extension is dropped.
                string filename = System.IO.Path.GetFileNameWithoutExtension(_name.Text) + ".html5control.xml";
                return System.IO.Path.Combine(_location.Text, filename);
            }
        }
        #endregion

        #region Event Handling

        private void NewHtml5ControlDlg_Load(object sender, EventArgs e)
        {
            foreach (string src in OptionsHelper.Instance.RecentNewHtml5ControlFolders)
                _location.Items.Add(src);
            if (_location.Items.Count == 0)
                _location.Items.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            // The first entry is preselected, so a folder is set whenever the dialog opens.
            _location.SelectedIndex = 0;
            UpdateControlStates();
        }

        private void _location_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void _location_TextUpdate(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void _name_TextChanged(object sender, EventArgs e)
        {
            // Writing the default name from code also raises TextChanged. Comparing with the
            // default keeps that write from counting as a manual edit.
            if (_name.Text != DefaultFileName)
                _manuallyModified = true;
            UpdateControlStates();
        }

        private void _selectLocation_Click(object sender, EventArgs e)
        {
            _folderBrowser.SelectedPath = _location.Text;
            if (_folderBrowser.ShowDialog(this) == DialogResult.OK)
            {
                _location.Text = _folderBrowser.SelectedPath;
                UpdateControlStates();
            }
        }

        /// <summary>
        /// Setting DialogResult to None keeps the dialog open, since the button's OK result would
        /// otherwise close it.
        /// </summary>
        private void _ok_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(_location.Text))
            {
                SystemInstances.MessageService.Error(Properties.Resources.LocationNotExisting, "Directory does not exist");
                DialogResult = DialogResult.None;
                return;
            }

            if (File.Exists(Path))
            {
                if (SystemInstances.MessageService.Prompt(Properties.Resources.FileAlreadyExisting, PromptChoice.YesNo, PromptResult.No,"Path already exist") ==
                    PromptResult.No)
                {
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            OptionsHelper.Instance.AddNewRecentHtml5ControlFolder(_location.Text);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Error icons appear only for empty fields. A missing folder or an existing file just
        /// disables OK and shows no icon.
        /// </summary>
        private void UpdateControlStates()
        {
            if (!_manuallyModified)
                _name.Text = DefaultFileName;
            string name = _name.Text.Trim();
            string location = _location.Text.Trim();

            string nameError = null;
            if (name == string.Empty)
                nameError = Properties.Resources.NoFileNameSpecified;

            string locationError = null;
            if (location == string.Empty)
                locationError = Properties.Resources.LocationNotSpecified;

            _ok.Enabled = location != string.Empty && Directory.Exists(location) && name != string.Empty && !File.Exists(Path);
            _errorProvider.SetError(_name, nameError);
            _errorProvider.SetError(_location, locationError);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Tries the base name, then base1, base2 and so on until no such file exists in the
        /// folder. It returns the result without the compound extension, so if
        /// base.html5control.xml exists the answer is base1. Any exception, such as one from an
        /// invalid folder text, yields an empty name, which then shows the no-name error.
        /// </summary>
        private string DefaultFileName
        {
            get
            {
                try
                {
                    int index = 0;
                    string s;
                    do
                    {
                        s = String.Format("{0}{1}.{2}",
                            System.IO.Path.GetFileNameWithoutExtension(Properties.Resources.Untitled),
                            index == 0 ? String.Empty : index.ToString(),
                            "html5control.xml");
                        index++;
                    } while (File.Exists(System.IO.Path.Combine(_location.Text, s)));
                    return System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetFileNameWithoutExtension(s));
                }
                catch {}
                return string.Empty;
            }
        }

        #endregion

        #region Designer Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PELTELOR.Html5ControlEditor.Editor.NewHtml5ControlDlg));
            this._ok = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this._location = new System.Windows.Forms.ComboBox();
            this._selectLocation = new System.Windows.Forms.Button();
            this._name = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._divider = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _ok
            // 
            resources.ApplyResources(this._ok, "_ok");
            this._ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ok.Name = "_ok";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancel.Name = "_cancel";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _location
            // 
            resources.ApplyResources(this._location, "_location");
            this._location.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this._location.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this._location.FormattingEnabled = true;
            this._errorProvider.SetIconAlignment(this._location, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_location.IconAlignment"))));
            this._location.Name = "_location";
            this._location.SelectedIndexChanged += new System.EventHandler(this._location_SelectedIndexChanged);
            this._location.TextUpdate += new System.EventHandler(this._location_TextUpdate);
            // 
            // _selectLocation
            // 
            resources.ApplyResources(this._selectLocation, "_selectLocation");
            this._selectLocation.Name = "_selectLocation";
            this._selectLocation.UseVisualStyleBackColor = true;
            this._selectLocation.Click += new System.EventHandler(this._selectLocation_Click);
            // 
            // _name
            // 
            resources.ApplyResources(this._name, "_name");
            this._errorProvider.SetIconAlignment(this._name, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_name.IconAlignment"))));
            this._name.Name = "_name";
            this._name.TextChanged += new System.EventHandler(this._name_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _divider
            // 
            resources.ApplyResources(this._divider, "_divider");
            this._divider.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._divider.Name = "_divider";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _folderBrowser
            // 
            resources.ApplyResources(this._folderBrowser, "_folderBrowser");
            // 
            // NewHtml5ControlDlg
            // 
            this.AcceptButton = this._ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancel;
            this.Controls.Add(this._divider);
            this.Controls.Add(this._location);
            this.Controls.Add(this._selectLocation);
            this.Controls.Add(this._name);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._cancel);
            this.Controls.Add(this._ok);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewHtml5ControlDlg";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NewHtml5ControlDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
