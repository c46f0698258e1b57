using System;

namespace PELTELOR.Html5ControlEditor.Editor
{
    /// <summary>
    /// The general page as the controller sees it: edit events in, values and states out.
    /// </summary>
    public interface IHtml5ControlGeneralView
    {
        /// <summary>
        /// Text events carry the whole new text. SelectionChanged comes just before them with the
        /// caret position at that moment.
        /// </summary>
        event EventHandler<EditorGeneralEventArgs> NameChanged;
        event EventHandler<EditorGeneralEventArgs> CompanyChanged;
        event EventHandler<EditorGeneralEventArgs> DescriptionChanged;
        event EventHandler<EditorGeneralEventArgs> VersionChanged;
        event EventHandler<EditorGeneralSelectionEventArgs> SelectionChanged;
        event EventHandler<EditorGeneralEventArgs> ImageChanged;
        event EventHandler<EditorGeneralEventArgs> CategoryChanged;
        event EventHandler<EditorGeneralAdditionalFileEventArgs> AdditionalFileAdded;
        event EventHandler<EditorGeneralAdditionalFileEventArgs> AdditionalFileRemoved;
        event EventHandler<EditorGeneralAdditionalFilesOrderChangedEventArgs> AdditionalFilesOrderChanged;
        event EventHandler<EditorGeneralAdditionalFilesSelectionChangedEventArgs> AdditionalFilesSelectionChanged;

        /// <summary>
        /// Writes a value without raising the events above. The expected value type depends on the
        /// position: text, category items or a file list.
        /// </summary>
        void SetValue(GeneralEditorPosition editorPosition, object value);

        void SetEnabled(GeneralEditorPosition editorPosition, bool bEnabled);

        void SetError(GeneralEditorPosition editorPosition, string stError);

        void SetFocus(GeneralEditorPosition editorPosition);

        void SetSelectionStart(GeneralEditorPosition editorPosition, int iSelectionStart);
    }
}
