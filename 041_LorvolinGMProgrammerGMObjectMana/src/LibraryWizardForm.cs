/*
 * Lets the user pick a library template file by type and version. On load, it scans the template
 * folder and all its subfolders for "*.library" files. It groups them under the display names in
 * libraryTypeSearchKey by file-name prefix, keyed by the version text after " v". Choosing a type
 * fills the version list. TemplateAbsolutePath then maps the selected type and version back to a
 * full file path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using _3S.ElreVia.Core;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    /// <summary>
    /// ライブラリツキ生成フォーム
    /// </summary>
    public class LibraryWizardForm : Form
    {
        private System.Windows.Forms.Label labelProjectVer;
        private System.Windows.Forms.ComboBox cbxProjectVersion;
        private System.Windows.Forms.Label labelDes;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ComboBox cbxLibraryType;
        private System.Windows.Forms.Label labelLibraryType;

        /// <summary>
        /// LibraryTypeの検索条件
        /// </summary>
        private Dictionary<string, string> libraryTypeSearchKey = new Dictionary<string, string>()
        {
            {"RTEX (AGM1CSRX16T)",      "AGM1CSRX16T"},
            {"EtherCAT (AGM1CEEC008)",  "AGM1CEEC008"},
            {"EtherCAT (AGM1CEEC032)",  "AGM1CEEC032"},
            {"EtherCAT (AGM1CEEC064)",  "AGM1CEEC064"},
            {"EtherCAT (AGM1CSEC16)",   "AGM1CSEC16"}
        };

        /// <summary>
        /// Libraryリスト
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> libraryList = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LibraryWizardForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ライブラリモデル格納パス
        /// </summary>
        public static string TemplateFolder
        {
            get
            {
                // An OEM customization entry takes precedence; otherwise the folder is "Templates"
                // under the component manager's root folder.
                if (((IEngine3)SystemInstances.Engine).OEMCustomization.HasValue("FileCommands", "TemplateFolder"))
                {
                    return ((IEngine3)SystemInstances.Engine).OEMCustomization.GetStringValue("FileCommands", "TemplateFolder");
                }
                else
                {
                    return Path.Combine(_3S.ElreVia.Core.Components.ComponentManager.Singleton.RootFolder, "Templates");
                }
            }
        }

        /// <summary>
        /// ライブラリモデル格納絶対パス
        /// </summary>
        internal string TemplateAbsolutePath
        {
            get
            {
                // Returns an empty string when either combo box has no text or the pair is not in
                // libraryList, so callers must treat empty as "no template chosen".
                if (!string.IsNullOrEmpty(this.cbxLibraryType.Text) && !string.IsNullOrEmpty(this.cbxProjectVersion.Text))
                {
                    Dictionary<string, string> values;
                    string path;
                    if (this.libraryList.TryGetValue(this.cbxLibraryType.Text, out values) && values.TryGetValue(this.cbxProjectVersion.Text, out path))
                    {
                        return path;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// フォームロード時に呼ばれます．
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);

                // If the folder does not exist, nothing is added, no type is selected and
                // TemplateAbsolutePath stays empty.
                DirectoryInfo folder = new DirectoryInfo(TemplateFolder);
                if (folder.Exists)
                {
                    // The file list is read once and then filtered separately for each library
                    // type.
                    FileInfo[] files = folder.GetFiles("*.library", SearchOption.AllDirectories);
                    foreach (string key in this.libraryTypeSearchKey.Keys)
                    {
                        Dictionary<string, string> values = new Dictionary<string, string>();
                        foreach (FileInfo fi in files)
                        {
                            if (fi.Name.StartsWith(this.libraryTypeSearchKey[key]))
                            {
                                // Example: "AGM1CEEC032 v1.2.library" gives "1.2.library" after
                                // skipping the two characters of " v", and then "1.2" once
                                // ".library" is removed.
                                string version = fi.Name.Substring(fi.Name.IndexOf(" v") + 2).Replace(".library", string.Empty);
                                // When the same version appears in several subfolders, the first
                                // file returned by GetFiles is kept and later ones are ignored.
                                if (!values.ContainsKey(version))
                                {
                                    values.Add(version, fi.FullName);
                                }
                            }
                        }
                        // Types with no matching file appear in neither libraryList nor the type
                        // combo box.
                        if (values.Count > 0)
                        {
                            this.libraryList.Add(key, values);

                            if(!this.cbxLibraryType.Items.Contains(key))
                            {
                                this.cbxLibraryType.Items.Add(key);
                            }
                        }
                    }                  
                }

                if (this.cbxLibraryType.Items.Count > 0)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, so the version list is
                    // filled here for the first type.
                    this.cbxLibraryType.SelectedIndex = 0;
                }
            }
            catch (Exception err)
            {
                // Any failure during the scan is shown as a warning, and the dialog opens with
                // whatever was loaded before the error.
                SystemInstances.Engine.MessageService.Warning(err.Message);
            }
        }

        /// <summary>
        /// Rebuilds the version list for the selected type from libraryList; an unknown type leaves
        /// the list empty.
        /// </summary>
        private void CbxTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            this.cbxProjectVersion.Items.Clear();
            Dictionary<string, string> values;
            if (this.libraryList.TryGetValue(this.cbxLibraryType.Text, out values))
            {
                List<string> keys = new List<string>();
                keys.AddRange(values.Keys);
                // string.CompareTo compares text, not numbers, so "10.0" sorts before "9.0".
                keys.Sort((x, y) => x.CompareTo(y));
                this.cbxProjectVersion.Items.AddRange(keys.ToArray());
                if (this.cbxProjectVersion.Items.Count > 0)
                {
                    // The last entry in that text order is preselected.
                    this.cbxProjectVersion.SelectedIndex = this.cbxProjectVersion.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// track unmanaged resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryWizardForm));
            this.labelProjectVer = new System.Windows.Forms.Label();
            this.cbxProjectVersion = new System.Windows.Forms.ComboBox();
            this.labelDes = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.cbxLibraryType = new System.Windows.Forms.ComboBox();
            this.labelLibraryType = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelProjectVer
            // 
            resources.ApplyResources(this.labelProjectVer, "labelProjectVer");
            this.labelProjectVer.Name = "labelProjectVer";
            // 
            // cbxProjectVersion
            // 
            resources.ApplyResources(this.cbxProjectVersion, "cbxProjectVersion");
            this.cbxProjectVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxProjectVersion.FormattingEnabled = true;
            this.cbxProjectVersion.Name = "cbxProjectVersion";
            // 
            // labelDes
            // 
            resources.ApplyResources(this.labelDes, "labelDes");
            this.labelDes.Name = "labelDes";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // cbxLibraryType
            // 
            resources.ApplyResources(this.cbxLibraryType, "cbxLibraryType");
            this.cbxLibraryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLibraryType.FormattingEnabled = true;
            this.cbxLibraryType.Name = "cbxLibraryType";
            this.cbxLibraryType.SelectedIndexChanged += new System.EventHandler(this.CbxTypeSelectedIndexChanged);
            // 
            // labelLibraryType
            // 
            resources.ApplyResources(this.labelLibraryType, "labelLibraryType");
            this.labelLibraryType.Name = "labelLibraryType";
            // 
            // LibraryWizardForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.cbxLibraryType);
            this.Controls.Add(this.labelLibraryType);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelDes);
            this.Controls.Add(this.cbxProjectVersion);
            this.Controls.Add(this.labelProjectVer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LibraryWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
