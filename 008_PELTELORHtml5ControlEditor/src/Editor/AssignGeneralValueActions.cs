/*
 * Undo actions that each hold an old and a new value for one field of the control data model. Redo
 * assigns the new value and undo the old one, through one shared path. After each assignment the
 * model is marked modified and the controller refreshes the edited field. The caret position
 * recorded for that side is then restored. The concrete classes differ only in which model
 * property they set and which editor position they name. None override Merge, so every edit stays
 * its own undo step.
 */
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.VisualElemRepository.Html5Controls;
using System;
using System.Collections.Generic;

namespace PELTELOR.Html5ControlEditor.Editor
{
    /// <summary>
    /// Maps IUndoableAction onto two abstract hooks. Undo and Redo run the hook and return null,
    /// and Merge declines every merge.
    /// </summary>
    internal abstract class AbstractUndoAction : IUndoableAction
    {
        protected abstract void DoUndo();
        protected abstract void DoRedo();

        /// <summary>
        /// Fallback text. No class here overrides it, so all actions in this file report this
        /// value.
        /// </summary>
        public virtual string Description
        {
            get { return "NoDescription"; }
        }

        #region IUndoableAction Members

        public virtual object Undo()
        {
            DoUndo();
            return null;
        }

        public virtual object Redo()
        {
            DoRedo();
            return null;
        }

        public virtual bool Merge(IUndoableAction action)
        {
            return false;
        }

        #endregion
    }

    /// <summary>
    /// Adds the controller and one editor position. The model is fetched from the controller, only
    /// that position is refreshed, and the recorded caret position is applied after the value is
    /// set.
    /// </summary>
    internal abstract class AssignGeneralSimpleValueAction<T> : AssignSimpleValueAction<T>
    {
        private readonly GeneralEditorPosition _editorPositon;
        private readonly Html5ControlGeneralController _controller;

        /// <summary>
        /// Caret positions captured when the action was built: the new one is restored on redo and
        /// the old one on undo.
        /// </summary>
        private readonly int _iSelectionStartNew;
        private readonly int _iSelectionStartOld;

        protected AssignGeneralSimpleValueAction(
            Html5ControlGeneralController controller, GeneralEditorPosition editorPosition, T newValue,
            T oldValue,int iSelectionStartNew, int iSelectionStartOld)
            : base(newValue, oldValue)
        {
            _editorPositon = editorPosition;
            _controller = controller;

            _iSelectionStartNew = iSelectionStartNew;
            _iSelectionStartOld = iSelectionStartOld;
        }

        /// <summary>
        /// Read on each call rather than stored, so the action works on whatever model the
        /// controller holds when undo or redo runs.
        /// </summary>
        protected override IHtml5ControlDataModel DataModel
        {
            get { return _controller.DataModel; }
        }

        /// <summary>
        /// The value is assigned and the field refreshed first, so the caret position is applied to
        /// the text now shown.
        /// </summary>
        protected override void DoUndo()
        {
            base.DoUndo();
            SetSelectionStart(_iSelectionStartOld);
        }

        protected override void DoRedo()
        {
            base.DoRedo();
            SetSelectionStart(_iSelectionStartNew);
        }

        protected override void RefreshControl()
        {
            _controller.Update(_editorPositon);
        }

        protected void SetSelectionStart(int iSelectionStart)
        {
            _controller.SetSelectionStart(_editorPositon, iSelectionStart);
        }
    }

    /// <summary>
    /// Keeps both values and sends undo and redo through DoAssign, leaving subclasses only the
    /// property write and the refresh.
    /// </summary>
    internal abstract class AssignSimpleValueAction<T> : AbstractUndoAction
    {
        #region Fields

        /// <summary>
        /// Stored as given. For a list the action keeps the reference, which is why the controller
        /// passes fresh copies for both values.
        /// </summary>
        private readonly T _newValue;
        private readonly T _oldValue;
        #endregion
        #region Properties
        protected abstract IHtml5ControlDataModel DataModel { get; }

        #endregion

        #region Abstract methods

        protected abstract void Assign(IHtml5ControlDataModel model, T value);

        protected abstract void RefreshControl();

        #endregion

        #region Ctor

        protected AssignSimpleValueAction(T newValue, T oldValue)
        {
            _newValue = newValue;
            _oldValue = oldValue;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The model is set before the refresh, so the view shows the value just assigned together
        /// with its checker error. The model is marked modified, as after an edit, so an undone or
        /// redone step reaches its file too.
        /// </summary>
        private void DoAssign(T value)
        {
            // A debug-only check. In a release build a null model reaches Assign, where the
            // subclass writes to it.
            System.Diagnostics.Debug.Assert(DataModel != null, "DataModel != null");
            Assign(DataModel, value);
            DataModel.SetModified(true);
            RefreshControl();
        }

        #endregion

        #region Base overrides

        protected override void DoUndo()
        {
            DoAssign(_oldValue);
        }

        protected override void DoRedo()
        {
            DoAssign(_newValue);
        }

        #endregion
    }

    /// <summary>
    /// Binds the Company property to the Company position. The position decides which field Update
    /// refreshes and where the caret goes back.
    /// </summary>
    internal class AssignCompanyAction : AssignGeneralSimpleValueAction<string>
    {
        #region Class implementation

        internal AssignCompanyAction(Html5ControlGeneralController controller, string newValue,
            string oldValue, int iSelectionStartNew, int iSelectionStartOld)
            : base(controller, GeneralEditorPosition.Company, newValue, oldValue,iSelectionStartNew, iSelectionStartOld)
        {}

        protected override void Assign(IHtml5ControlDataModel model, string value)
        {
            model.Company = value;
        }

        #endregion
    }

    internal class AssignNameAction : AssignGeneralSimpleValueAction<string>
    {
        #region Class implementation

        internal AssignNameAction(Html5ControlGeneralController controller, string newValue,
            string oldValue, int iSelectionStartNew, int iSelectionStartOld)
            : base(controller, GeneralEditorPosition.Name, newValue, oldValue, iSelectionStartNew, iSelectionStartOld)
        {}

        protected override void Assign(IHtml5ControlDataModel model, string value)
        {
            model.Name = value;
        }

        #endregion
    }

    internal class AssignDescriptionAction : AssignGeneralSimpleValueAction<string>
    {
        #region Class implementation

        internal AssignDescriptionAction(Html5ControlGeneralController controller, string newValue,
            string oldValue,int iSelectionStartNew, int iSelectionStartOld)
            : base(controller, GeneralEditorPosition.Description, newValue, oldValue, iSelectionStartNew, iSelectionStartOld)
        {}

        protected override void Assign(IHtml5ControlDataModel model, string value)
        {
            model.Description = value;
        }

        #endregion
    }

    internal class AssignVersionAction : AssignGeneralSimpleValueAction<string>
    {
        #region Class implementation

        internal AssignVersionAction(Html5ControlGeneralController controller, string newValue,
            string oldValue, int iSelectionStartNew, int iSelectionStartOld)
            : base(controller, GeneralEditorPosition.Version, newValue, oldValue,iSelectionStartNew, iSelectionStartOld)
        {}

        protected override void Assign(IHtml5ControlDataModel model, string value)
        {
            model.VersionString = value;
        }

        #endregion
    }

    /// <summary>
    /// The whole list is swapped in. Undo puts back the earlier list object as it was captured, not
    /// a rebuilt one.
    /// </summary>
    internal class AssignAdditionalFilesAction : AssignGeneralSimpleValueAction<List<string>>
    {
        #region Ctor
        public AssignAdditionalFilesAction(Html5ControlGeneralController controller,  List<string> newValue, 
            List<string> oldValue, int iSelectionStartNew, int iSelectionStartOld)
            : base(controller, GeneralEditorPosition.AdditionalFiles, newValue, oldValue, iSelectionStartNew, iSelectionStartOld)
        { }

        protected override void Assign(IHtml5ControlDataModel model, List<string> value)
        {
            model.AdditionalFiles = value;
        }
        #endregion
    }

    internal class AssignImageAction : AssignGeneralSimpleValueAction<string>
    {
        #region Class implementation

        internal AssignImageAction(Html5ControlGeneralController controller, string newValue, string oldValue,int iSelectionStartNew, int iSelectionStartOld)
            : base(controller, GeneralEditorPosition.Image, newValue, oldValue,iSelectionStartNew, iSelectionStartOld)
        { }

        protected override void Assign(IHtml5ControlDataModel model, string value)
        {
            model.Image = value;
        }

        #endregion
    }

    internal class AssignCategoryAction : AssignGeneralSimpleValueAction<string>
    {
        #region Class implementation

        internal AssignCategoryAction(Html5ControlGeneralController controller, string newValue, string oldValue, int iSelectionStartNew, int iSelectionStartOld)
            : base(controller, GeneralEditorPosition.Category, newValue, oldValue,iSelectionStartNew, iSelectionStartOld)
        { }

        protected override void Assign(IHtml5ControlDataModel model, string value)
        {
           // The old selection is read before it is replaced. A null selection becomes an empty
           // string, so the key update gets a non-null old key.
           string stOldValue = model.Category.SelectedItem ?? string.Empty;
            model.Category.SelectedItem = value;
            // IsCustomItem is read after the new value is set, so it describes the new selection.
            // Only then are the old and new texts passed to UpdateLocalizationTableKey.
            if (model.Category.IsCustomItem)
            {
                DataModel.UpdateLocalizationTableKey(stOldValue, value);
            }
        }

        #endregion
    }
}
