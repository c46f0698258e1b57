/*
 * Connects the general-settings view to a control data model. The constructor subscribes to the
 * view's events. Each handler compares the view's value with the model and, on a change, builds an
 * assign action and runs it through PerformUndoAction. Applying that action calls back into
 * Update, which writes one field from the model to the view and sets its enabled state and error.
 * Only the category and file-selection handlers check for a missing model, so the other handlers
 * expect SetModel to have been called first.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.VisualElemRepository.Html5Controls;
using System;
using System.Collections.Generic;
using System.IO;

namespace PELTELOR.Html5ControlEditor.Editor
{
    public class Html5ControlGeneralController
    {
        #region Fields

        private readonly IHtml5ControlGeneralView _view;
        private readonly IUndoManager _undoManager;
        private readonly IHtml5ControlDataModelChecker _controlDataModelChecker;
        #endregion

        #region Ctor

        /// <summary>
        /// Without a view a default editor control is created. Control exposes it only when the
        /// view is a UserControl and otherwise returns null.
        /// </summary>
        public Html5ControlGeneralController(IUndoManager undoManager,
            IHtml5ControlDataModelChecker controlDataModelChecker, IHtml5ControlGeneralView view = null)
        {
            _undoManager = undoManager;
            _controlDataModelChecker = controlDataModelChecker;
            if (view == null)
            {
                view = new Html5ControlEditorGeneral();
            }
            _view = view;
            _view.NameChanged += OnNameChanged;
            _view.CompanyChanged += OnCompanyChanged;
            _view.DescriptionChanged += OnDescriptionChanged;
            _view.VersionChanged += OnVersionChanged;
            _view.SelectionChanged += OnSelectionChanged;
            _view.ImageChanged += OnImageChanged;
            _view.CategoryChanged += OnCategoryChanged;
            _view.AdditionalFileAdded += OnAdditionalFileAdded;
            _view.AdditionalFileRemoved += OnAdditionalFileRemoved;
            _view.AdditionalFilesOrderChanged += OnAdditionalFilesOrderChanged;
            _view.AdditionalFilesSelectionChanged += OnAdditionalFilesSelectionChanged;
        }

        /// <summary>
        /// Files are stored by bare name and compared case-insensitively. Removing "a.js" drops
        /// every matching entry, so "A.JS" goes as well. A name that is not in the list records no
        /// undo step.
        /// </summary>
        private void OnAdditionalFileRemoved(object sender, EditorGeneralAdditionalFileEventArgs e)
        {
            string stFileName = Path.GetFileName(e.FileName);
            if (DataModel.AdditionalFiles.Contains(stFileName, StringComparer.OrdinalIgnoreCase))
            {
                var list = new List<string>(DataModel.AdditionalFiles);
                list.RemoveAll(n => n.Equals(stFileName, StringComparison.OrdinalIgnoreCase));
                // Both lists are fresh copies, so the action never shares the list the model
                // currently holds.
                PerformUndoAction(new AssignAdditionalFilesAction(this, list, new List<string>(DataModel.AdditionalFiles), 0, 0));
            }
        }

        /// <summary>
        /// Any directory part is stripped first. A name already present in any letter case adds
        /// nothing and records no undo step.
        /// </summary>
        private void OnAdditionalFileAdded(object sender, EditorGeneralAdditionalFileEventArgs e)
        {
            string stFileName = Path.GetFileName(e.FileName);
            if (!DataModel.AdditionalFiles.Contains(stFileName, StringComparer.OrdinalIgnoreCase))
            {
                var list = new List<string>(DataModel.AdditionalFiles);
                list.Add(stFileName);
                PerformUndoAction(new AssignAdditionalFilesAction(this, list, new List<string>(DataModel.AdditionalFiles), 0, 0));
            }
        }

        /// <summary>
        /// Moves one entry by one place, so index 2 with MoveUp ends at index 1. The index must
        /// stay in range: the move buttons are disabled at the ends by
        /// OnAdditionalFilesSelectionChanged, and a move past either end would throw. The new and
        /// old indices become the positions restored on redo and undo.
        /// </summary>
        private void OnAdditionalFilesOrderChanged(object sender, EditorGeneralAdditionalFilesOrderChangedEventArgs e)
        {
            int iPosOld = e.SelectedIndex;
            int iPosNew = iPosOld;
            if (e.MoveUp)
                --iPosNew;
            else
                ++iPosNew;
            var list = new List<string>(DataModel.AdditionalFiles);
            string stItem = list[iPosOld];
            list.RemoveAt(iPosOld);
            list.Insert(iPosNew, stItem);
            PerformUndoAction(new AssignAdditionalFilesAction(this, list, new List<string>(DataModel.AdditionalFiles), iPosNew, iPosOld));
        }

        /// <summary>
        /// A single-entry list disables both move buttons, and so does no selection (-1). The first
        /// item disables Up and focuses Down, and the last item disables Down and focuses Up. With
        /// three files, index 2 is the last, so Down is disabled.
        /// </summary>
        private void OnAdditionalFilesSelectionChanged(object sender, EditorGeneralAdditionalFilesSelectionChangedEventArgs e)
        {
            if (DataModel == null)
                return;
            if (DataModel.AdditionalFiles.Count() == 1)
            {
                _view.SetEnabled(GeneralEditorPosition.MoveFileUp, false);
                _view.SetEnabled(GeneralEditorPosition.MoveFileDown, false);
            }
            else
            {
                _view.SetEnabled(GeneralEditorPosition.MoveFileUp, true);
                _view.SetEnabled(GeneralEditorPosition.MoveFileDown, true);

                if (e.SelectedIndex == 0)
                {
                    _view.SetEnabled(GeneralEditorPosition.MoveFileUp, false);
                    _view.SetFocus(GeneralEditorPosition.MoveFileDown);
                }
                else if (e.SelectedIndex == -1)
                {
                    _view.SetEnabled(GeneralEditorPosition.MoveFileUp, false);
                    _view.SetEnabled(GeneralEditorPosition.MoveFileDown, false);
                }
                else if (e.SelectedIndex == DataModel.AdditionalFiles.Count() - 1)
                {
                    _view.SetEnabled(GeneralEditorPosition.MoveFileDown, false);
                    _view.SetFocus(GeneralEditorPosition.MoveFileUp);
                }
            }
        }

        /// <summary>
        /// Keeps the current and previous caret positions. Assign actions take the current one as
        /// the new position and the previous one as the old.
        /// </summary>
        private void OnSelectionChanged(object sender, EditorGeneralSelectionEventArgs e)
        {
            this.SelectionStartOld = this.SelectionStart;
            this.SelectionStart = e.SelectionStart;
        }

        public int SelectionStart { get; set; }
        public int SelectionStartOld { get; set; }
       
        
        /// <summary>
        /// Only the file name is compared and stored, so a picked path ending in "x.png" is saved
        /// as "x.png".
        /// </summary>
        private void OnImageChanged(object sender, EditorGeneralEventArgs e)
        {
            string stImage = Path.GetFileName(e.Text);
            if (stImage != DataModel.Image)
                PerformUndoAction(new AssignImageAction(this, stImage, DataModel.Image, SelectionStart, SelectionStartOld));
        }

        /// <summary>
        /// Compared against the category's selected item. This handler also tolerates a missing
        /// model, unlike the other text handlers.
        /// </summary>
        private void OnCategoryChanged(object sender, EditorGeneralEventArgs e)
        {
            string stCategory = e.Text;
            if ((DataModel != null) && stCategory != DataModel.Category.SelectedItem)
                PerformUndoAction(new AssignCategoryAction(this, stCategory, DataModel.Category.SelectedItem, SelectionStart, SelectionStartOld));
        }
        
        private void OnVersionChanged(object sender, EditorGeneralEventArgs e)
        {
            if (e.Text != DataModel.VersionString)
                PerformUndoAction(new AssignVersionAction(this, e.Text, DataModel.VersionString, SelectionStart, SelectionStartOld));
        }

        private void OnDescriptionChanged(object sender, EditorGeneralEventArgs e)
        {
            if (e.Text != DataModel.Description)
                PerformUndoAction(new AssignDescriptionAction(this, e.Text, DataModel.Description, SelectionStart, SelectionStartOld));
        }

        private void OnCompanyChanged(object sender, EditorGeneralEventArgs e)
        {
            if (e.Text != DataModel.Company)
                PerformUndoAction(new AssignCompanyAction(this, e.Text, DataModel.Company, SelectionStart, SelectionStartOld));
        }

        private void OnNameChanged(object sender, EditorGeneralEventArgs e)
        {
            if (e.Text != DataModel.Name)
                PerformUndoAction(new AssignNameAction(this, e.Text, DataModel.Name, SelectionStart, SelectionStartOld));
        }

        #endregion

        #region Methods

        public UserControl Control
        {
            get { return _view as UserControl; }
        }

        /// <summary>
        /// Redo applies the action before it is recorded, so the first application and every later
        /// redo share one path. The modified flag then follows the undo manager's dirty state,
        /// overriding the true set inside the action.
        /// </summary>
        internal object PerformUndoAction(IUndoableAction action)
        {
            Debug.Assert(action != null, "action != null");
            object result = action.Redo();
            _undoManager.AddAction(action);
            CheckModified();
            return result;
        }
        private void CheckModified()
        {
            DataModel.SetModified(_undoManager.Dirty);
        }

        #endregion

        #region Datamodel
        public IHtml5ControlDataModel DataModel { get; private set; }

        /// <summary>
        /// Refreshes every field from the new model, including values, enabled states and errors. A
        /// null model makes each Update return early, so the view keeps its old content.
        /// </summary>
        public void SetModel(IHtml5ControlDataModel model)
        {
            DataModel = model;
            Update(GeneralEditorPosition.Name);
            Update(GeneralEditorPosition.Company);
            Update(GeneralEditorPosition.Description);
            Update(GeneralEditorPosition.Version);
            Update(GeneralEditorPosition.Image);
            Update(GeneralEditorPosition.Category);
            Update(GeneralEditorPosition.AdditionalFiles);
        }

        #endregion

        #region Update
        private void SetVersion(string modelVersionString)
        {
            _view.SetValue(GeneralEditorPosition.Version, modelVersionString);
        }

        private void SetDescription(string modelDescription)
        {
            _view.SetValue(GeneralEditorPosition.Description, modelDescription);
        }

        private void SetCompany(string modelCompany)
        {
            _view.SetValue(GeneralEditorPosition.Company, modelCompany);
        }

        private void SetName(string modelName)
        {
            _view.SetValue(GeneralEditorPosition.Name, modelName);
        }

        /// <summary>
        /// Writes one field from the model and asks the checker for that field's error. Description
        /// has no check, so null is passed as its error. Positions not listed, such as the move
        /// buttons, only trip the debug assert.
        /// </summary>
        public void Update(GeneralEditorPosition editorPosition)
        {
            if (DataModel == null)
                return;
            string stError = null;
            switch (editorPosition)
            {
                case GeneralEditorPosition.Company:
                    SetCompany(DataModel.Company);
                    stError = _controlDataModelChecker.CompanyError(DataModel);
                    break;
                case GeneralEditorPosition.Name:
                    SetName(DataModel.Name);
                    stError = _controlDataModelChecker.NameError(DataModel);
                    break;
                case GeneralEditorPosition.Description:
                    SetDescription(DataModel.Description);
                    break;
                case GeneralEditorPosition.Version:
                    SetVersion(DataModel.VersionString);
                    stError = _controlDataModelChecker.VersionError(DataModel);
                    break;
                case GeneralEditorPosition.Image:
                    SetImage(DataModel.Image);
                    stError = _controlDataModelChecker.ImageError(DataModel);
                    break;
                case GeneralEditorPosition.Category:
                    SetCategory(DataModel.Category);
                    stError = _controlDataModelChecker.CategoryError(DataModel);
                    break;
                case GeneralEditorPosition.AdditionalFiles:
                    SetAdditionalFiles(DataModel.AdditionalFiles);
                    stError = _controlDataModelChecker.AdditionalFilesError(DataModel);
                    break;

                default:
                    Debug.Assert(false);
                    break;
            }
            // Runs for every position, so each field's enabled state and error are set again on
            // each refresh.
            _view.SetEnabled(editorPosition, !DataModel.ReadOnly);
            _view.SetError(editorPosition, stError);
        }

        private void SetAdditionalFiles(IEnumerable<string> dataModelAdditonalFiles)
        {
            _view.SetValue(GeneralEditorPosition.AdditionalFiles, dataModelAdditonalFiles);
        }

        private void SetImage(string dataModelImage)
        {
            _view.SetValue(GeneralEditorPosition.Image, dataModelImage);
        }

        private void SetCategory(IToolboxCategoryItems dataModelCategory)
        {
            _view.SetValue(GeneralEditorPosition.Category, dataModelCategory);
        }
        /// <summary>
        /// Called by the assign actions to place the caret after an undo or redo.
        /// </summary>
        public void SetSelectionStart(GeneralEditorPosition editorPositon, int iSelectionStart)
        {
            _view.SetSelectionStart(editorPositon, iSelectionStart);
        }
        #endregion
    }
}
