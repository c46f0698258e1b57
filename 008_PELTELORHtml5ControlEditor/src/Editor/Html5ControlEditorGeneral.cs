using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.VisualElemRepository.Html5Controls;

namespace PELTELOR.Html5ControlEditor.Editor
{
    /// <summary>
    /// The default general page: one field per position, and a file list with add, remove and move
    /// buttons. Values written by SetValue raise no change events.
    /// </summary>
    public class Html5ControlEditorGeneral : UserControl, IHtml5ControlGeneralView
    {
        /// <summary>
        /// Every position is mapped in the constructor; a position missing here would make the Set
        /// methods throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<GeneralEditorPosition, Control> _controls = new Dictionary<GeneralEditorPosition, Control>();
        private System.ComponentModel.IContainer components;
        private Label _lbName;
        private Label _lbCompany;
        private Label _lbDescription;
        private Label _lbVersion;
        private Label _lbImage;
        private Label _lbCategory;
        private Label _lbAdditionalFiles;
        private TextBoxUndoRedoByEditor _name;
        private TextBoxUndoRedoByEditor _company;
        private TextBoxUndoRedoByEditor _description;
        private TextBoxUndoRedoByEditor _version;
        private TextBoxUndoRedoByEditor _image;
        private ComboBox _category;
        private ListBox _files;
        private Button _addFile;
        private Button _removeFile;
        private Button _moveUp;
        private Button _moveDown;
        private ErrorProvider _errorProvider;
        /// <summary>
        /// True only while SetValue writes. Every change handler checks it, so values written by
        /// the controller never come back as user edits.
        /// </summary>
        private bool _bUpdating;

        public event EventHandler<EditorGeneralEventArgs> NameChanged;
        public event EventHandler<EditorGeneralEventArgs> CompanyChanged;
        public event EventHandler<EditorGeneralEventArgs> DescriptionChanged;
        public event EventHandler<EditorGeneralEventArgs> VersionChanged;
        public event EventHandler<EditorGeneralSelectionEventArgs> SelectionChanged;
        public event EventHandler<EditorGeneralEventArgs> ImageChanged;
        public event EventHandler<EditorGeneralEventArgs> CategoryChanged;
        public event EventHandler<EditorGeneralAdditionalFileEventArgs> AdditionalFileAdded;
        public event EventHandler<EditorGeneralAdditionalFileEventArgs> AdditionalFileRemoved;
        public event EventHandler<EditorGeneralAdditionalFilesOrderChangedEventArgs> AdditionalFilesOrderChanged;
        public event EventHandler<EditorGeneralAdditionalFilesSelectionChangedEventArgs> AdditionalFilesSelectionChanged;

        public Html5ControlEditorGeneral()
        {
            InitializeComponent();
            _category.Items.AddRange(ToolboxCategoryItems.StandardItems);
            _controls[GeneralEditorPosition.Name] = _name;
            _controls[GeneralEditorPosition.Company] = _company;
            _controls[GeneralEditorPosition.Description] = _description;
            _controls[GeneralEditorPosition.Version] = _version;
            _controls[GeneralEditorPosition.Image] = _image;
            _controls[GeneralEditorPosition.Category] = _category;
            _controls[GeneralEditorPosition.AdditionalFiles] = _files;
            _controls[GeneralEditorPosition.MoveFileUp] = _moveUp;
            _controls[GeneralEditorPosition.MoveFileDown] = _moveDown;

            // Each text field reports the caret position first, then its new text.
            HookText(_name, e => NameChanged?.Invoke(this, e));
            HookText(_company, e => CompanyChanged?.Invoke(this, e));
            HookText(_description, e => DescriptionChanged?.Invoke(this, e));
            HookText(_version, e => VersionChanged?.Invoke(this, e));
            HookText(_image, e => ImageChanged?.Invoke(this, e));
            _category.TextChanged += (s, e) => { if (!_bUpdating) CategoryChanged?.Invoke(this, new EditorGeneralEventArgs(_category.Text)); };
            _files.SelectedIndexChanged += (s, e) => { if (!_bUpdating) AdditionalFilesSelectionChanged?.Invoke(this, new EditorGeneralAdditionalFilesSelectionChangedEventArgs(_files.SelectedIndex)); };
            _addFile.Click += (s, e) => AddFile();
            // Sends the file name, not the index; nothing is raised without a selection.
            _removeFile.Click += (s, e) => { if (_files.SelectedItem != null) AdditionalFileRemoved?.Invoke(this, new EditorGeneralAdditionalFileEventArgs((string)_files.SelectedItem)); };
            // Sends SelectedIndex unchecked, which is -1 when no file is selected; receivers must
            // handle that.
            _moveUp.Click += (s, e) => AdditionalFilesOrderChanged?.Invoke(this, new EditorGeneralAdditionalFilesOrderChangedEventArgs(_files.SelectedIndex, true));
            _moveDown.Click += (s, e) => AdditionalFilesOrderChanged?.Invoke(this, new EditorGeneralAdditionalFilesOrderChangedEventArgs(_files.SelectedIndex, false));
        }

        /// <summary>
        /// The caret position is reported before the change, so the controller pairs it with the
        /// edit.
        /// </summary>
        private void HookText(TextBox textBox, Action<EditorGeneralEventArgs> raise)
        {
            textBox.TextChanged += (s, e) =>
            {
                if (_bUpdating)
                    return;
                SelectionChanged?.Invoke(this, new EditorGeneralSelectionEventArgs(textBox.SelectionStart));
                raise(new EditorGeneralEventArgs(textBox.Text));
            };
        }

        private void AddFile()
        {
            // The dialog is disposed after use; only an OK result raises AdditionalFileAdded, with
            // the chosen path.
            using (var dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    AdditionalFileAdded?.Invoke(this, new EditorGeneralAdditionalFileEventArgs(dlg.FileName));
            }
        }

        public void SetValue(GeneralEditorPosition editorPosition, object value)
        {
            // Set before any write, because Items.Clear and Text assignments raise the change
            // events. Reset in finally so an exception cannot leave the page muted.
            _bUpdating = true;
            try
            {
                if (editorPosition == GeneralEditorPosition.AdditionalFiles)
                {
                    _files.Items.Clear();
                    // A null list clears the files. Any other value must be an
                    // IEnumerable<string>, or the cast throws.
                    _files.Items.AddRange(((IEnumerable<string>)value ?? Enumerable.Empty<string>()).Cast<object>().ToArray());
                }
                else if (editorPosition == GeneralEditorPosition.Category)
                {
                    // Only the selected item text is shown; null or any other type gives an empty
                    // field.
                    _category.Text = (value as IToolboxCategoryItems)?.SelectedItem ?? string.Empty;
                }
                else
                {
                    // Other positions take a string, and null shows as empty. A non-string value
                    // throws InvalidCastException. For the move buttons this sets the caption.
                    _controls[editorPosition].Text = (string)value ?? string.Empty;
                }
            }
            finally
            {
                _bUpdating = false;
            }
        }

        public void SetEnabled(GeneralEditorPosition editorPosition, bool bEnabled)
        {
            _controls[editorPosition].Enabled = bEnabled;
        }

        public void SetError(GeneralEditorPosition editorPosition, string stError)
        {
            // An empty message clears the error mark.
            _errorProvider.SetError(_controls[editorPosition], stError);
        }

        public void SetFocus(GeneralEditorPosition editorPosition)
        {
            _controls[editorPosition].Focus();
        }

        public void SetSelectionStart(GeneralEditorPosition editorPosition, int iSelectionStart)
        {
            // Only text boxes have a caret; the combo box, list and buttons ignore the call.
            if (_controls[editorPosition] is TextBox textBox)
                textBox.SelectionStart = iSelectionStart;
        }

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

        #region Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Html5ControlEditorGeneral));
            this._lbName = new System.Windows.Forms.Label();
            this._lbCompany = new System.Windows.Forms.Label();
            this._lbDescription = new System.Windows.Forms.Label();
            this._lbVersion = new System.Windows.Forms.Label();
            this._lbImage = new System.Windows.Forms.Label();
            this._lbCategory = new System.Windows.Forms.Label();
            this._lbAdditionalFiles = new System.Windows.Forms.Label();
            this._name = new PELTELOR.Html5ControlEditor.Editor.TextBoxUndoRedoByEditor();
            this._company = new PELTELOR.Html5ControlEditor.Editor.TextBoxUndoRedoByEditor();
            this._description = new PELTELOR.Html5ControlEditor.Editor.TextBoxUndoRedoByEditor();
            this._version = new PELTELOR.Html5ControlEditor.Editor.TextBoxUndoRedoByEditor();
            this._image = new PELTELOR.Html5ControlEditor.Editor.TextBoxUndoRedoByEditor();
            this._category = new System.Windows.Forms.ComboBox();
            this._files = new System.Windows.Forms.ListBox();
            this._addFile = new System.Windows.Forms.Button();
            this._removeFile = new System.Windows.Forms.Button();
            this._moveUp = new System.Windows.Forms.Button();
            this._moveDown = new System.Windows.Forms.Button();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // labels
            // 
            resources.ApplyResources(this._lbName, "_lbName");
            this._lbName.Name = "_lbName";
            resources.ApplyResources(this._lbCompany, "_lbCompany");
            this._lbCompany.Name = "_lbCompany";
            resources.ApplyResources(this._lbDescription, "_lbDescription");
            this._lbDescription.Name = "_lbDescription";
            resources.ApplyResources(this._lbVersion, "_lbVersion");
            this._lbVersion.Name = "_lbVersion";
            resources.ApplyResources(this._lbImage, "_lbImage");
            this._lbImage.Name = "_lbImage";
            resources.ApplyResources(this._lbCategory, "_lbCategory");
            this._lbCategory.Name = "_lbCategory";
            resources.ApplyResources(this._lbAdditionalFiles, "_lbAdditionalFiles");
            this._lbAdditionalFiles.Name = "_lbAdditionalFiles";
            // 
            // fields
            // 
            resources.ApplyResources(this._name, "_name");
            this._name.Name = "_name";
            resources.ApplyResources(this._company, "_company");
            this._company.Name = "_company";
            resources.ApplyResources(this._description, "_description");
            this._description.Multiline = true;
            this._description.Name = "_description";
            resources.ApplyResources(this._version, "_version");
            this._version.Name = "_version";
            resources.ApplyResources(this._image, "_image");
            this._image.Name = "_image";
            resources.ApplyResources(this._category, "_category");
            this._category.Name = "_category";
            resources.ApplyResources(this._files, "_files");
            this._files.Name = "_files";
            // 
            // file buttons
            // 
            resources.ApplyResources(this._addFile, "_addFile");
            this._addFile.Name = "_addFile";
            this._addFile.UseVisualStyleBackColor = true;
            resources.ApplyResources(this._removeFile, "_removeFile");
            this._removeFile.Name = "_removeFile";
            this._removeFile.UseVisualStyleBackColor = true;
            resources.ApplyResources(this._moveUp, "_moveUp");
            this._moveUp.Name = "_moveUp";
            this._moveUp.UseVisualStyleBackColor = true;
            resources.ApplyResources(this._moveDown, "_moveDown");
            this._moveDown.Name = "_moveDown";
            this._moveDown.UseVisualStyleBackColor = true;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // Html5ControlEditorGeneral
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lbName);
            this.Controls.Add(this._name);
            this.Controls.Add(this._lbCompany);
            this.Controls.Add(this._company);
            this.Controls.Add(this._lbDescription);
            this.Controls.Add(this._description);
            this.Controls.Add(this._lbVersion);
            this.Controls.Add(this._version);
            this.Controls.Add(this._lbImage);
            this.Controls.Add(this._image);
            this.Controls.Add(this._lbCategory);
            this.Controls.Add(this._category);
            this.Controls.Add(this._lbAdditionalFiles);
            this.Controls.Add(this._files);
            this.Controls.Add(this._addFile);
            this.Controls.Add(this._removeFile);
            this.Controls.Add(this._moveUp);
            this.Controls.Add(this._moveDown);
            this.Name = "Html5ControlEditorGeneral";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
