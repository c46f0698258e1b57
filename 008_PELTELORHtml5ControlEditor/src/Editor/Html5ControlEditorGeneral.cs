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
        private readonly Dictionary<GeneralEditorPosition, Control> _controls = new Dictionary<GeneralEditorPosition, Control>();
        private readonly TextBoxUndoRedoByEditor _name = new TextBoxUndoRedoByEditor();
        private readonly TextBoxUndoRedoByEditor _company = new TextBoxUndoRedoByEditor();
        private readonly TextBoxUndoRedoByEditor _description = new TextBoxUndoRedoByEditor { Multiline = true, Height = 60 };
        private readonly TextBoxUndoRedoByEditor _version = new TextBoxUndoRedoByEditor();
        private readonly TextBoxUndoRedoByEditor _image = new TextBoxUndoRedoByEditor();
        private readonly ComboBox _category = new ComboBox();
        private readonly ListBox _files = new ListBox { Height = 80 };
        private readonly Button _addFile = new Button { Text = "Add..." };
        private readonly Button _removeFile = new Button { Text = "Remove" };
        private readonly Button _moveUp = new Button { Text = "Up" };
        private readonly Button _moveDown = new Button { Text = "Down" };
        private readonly ErrorProvider _errorProvider = new ErrorProvider();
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
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { _addFile, _removeFile, _moveUp, _moveDown });
            AddRow(table, "Name:", GeneralEditorPosition.Name, _name);
            AddRow(table, "Company:", GeneralEditorPosition.Company, _company);
            AddRow(table, "Description:", GeneralEditorPosition.Description, _description);
            AddRow(table, "Version:", GeneralEditorPosition.Version, _version);
            AddRow(table, "Image:", GeneralEditorPosition.Image, _image);
            AddRow(table, "Category:", GeneralEditorPosition.Category, _category);
            AddRow(table, "Additional files:", GeneralEditorPosition.AdditionalFiles, _files);
            AddRow(table, string.Empty, GeneralEditorPosition.MoveFileUp, buttons);
            _controls[GeneralEditorPosition.MoveFileUp] = _moveUp;
            _controls[GeneralEditorPosition.MoveFileDown] = _moveDown;
            Controls.Add(table);

            HookText(_name, e => NameChanged?.Invoke(this, e));
            HookText(_company, e => CompanyChanged?.Invoke(this, e));
            HookText(_description, e => DescriptionChanged?.Invoke(this, e));
            HookText(_version, e => VersionChanged?.Invoke(this, e));
            HookText(_image, e => ImageChanged?.Invoke(this, e));
            _category.TextChanged += (s, e) => { if (!_bUpdating) CategoryChanged?.Invoke(this, new EditorGeneralEventArgs(_category.Text)); };
            _files.SelectedIndexChanged += (s, e) => { if (!_bUpdating) AdditionalFilesSelectionChanged?.Invoke(this, new EditorGeneralAdditionalFilesSelectionChangedEventArgs(_files.SelectedIndex)); };
            _addFile.Click += (s, e) => AddFile();
            _removeFile.Click += (s, e) => { if (_files.SelectedItem != null) AdditionalFileRemoved?.Invoke(this, new EditorGeneralAdditionalFileEventArgs((string)_files.SelectedItem)); };
            _moveUp.Click += (s, e) => AdditionalFilesOrderChanged?.Invoke(this, new EditorGeneralAdditionalFilesOrderChangedEventArgs(_files.SelectedIndex, true));
            _moveDown.Click += (s, e) => AdditionalFilesOrderChanged?.Invoke(this, new EditorGeneralAdditionalFilesOrderChangedEventArgs(_files.SelectedIndex, false));
        }

        private void AddRow(TableLayoutPanel table, string stLabel, GeneralEditorPosition editorPosition, Control control)
        {
            control.Dock = DockStyle.Fill;
            table.Controls.Add(new Label { Text = stLabel, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
            _controls[editorPosition] = control;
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
            using (var dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    AdditionalFileAdded?.Invoke(this, new EditorGeneralAdditionalFileEventArgs(dlg.FileName));
            }
        }

        public void SetValue(GeneralEditorPosition editorPosition, object value)
        {
            _bUpdating = true;
            try
            {
                if (editorPosition == GeneralEditorPosition.AdditionalFiles)
                {
                    _files.Items.Clear();
                    _files.Items.AddRange(((IEnumerable<string>)value ?? Enumerable.Empty<string>()).Cast<object>().ToArray());
                }
                else if (editorPosition == GeneralEditorPosition.Category)
                {
                    _category.Text = (value as IToolboxCategoryItems)?.SelectedItem ?? string.Empty;
                }
                else
                {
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
            _errorProvider.SetError(_controls[editorPosition], stError);
        }

        public void SetFocus(GeneralEditorPosition editorPosition)
        {
            _controls[editorPosition].Focus();
        }

        public void SetSelectionStart(GeneralEditorPosition editorPosition, int iSelectionStart)
        {
            if (_controls[editorPosition] is TextBox textBox)
                textBox.SelectionStart = iSelectionStart;
        }
    }
}
