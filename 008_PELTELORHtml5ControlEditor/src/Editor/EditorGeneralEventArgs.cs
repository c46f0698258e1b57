/*
 * Event argument types for the general editor's events as the controller handles them: a field's
 * new text, a caret position, an additional file name, a list index, and for reordering an index
 * plus a direction. Every value is set in the constructor and is read-only afterwards.
 */
using System;

namespace PELTELOR.Html5ControlEditor.Editor
{
    public class EditorGeneralEventArgs:EventArgs
    {
        public EditorGeneralEventArgs(string stText)
        {
            Text = stText;
        }

        public  string Text { get;} 
    }

    public class EditorGeneralSelectionEventArgs : EventArgs
    {
        public EditorGeneralSelectionEventArgs(int iSelectionStart)
        {
            SelectionStart = iSelectionStart;
        }

        public int SelectionStart { get; }
    }

    public class EditorGeneralAdditionalFileEventArgs : EventArgs
    {
        public EditorGeneralAdditionalFileEventArgs(string stFileName)
        {
            FileName = stFileName;
        }

        public string FileName { get; }
    }

    public class EditorGeneralAdditionalFilesSelectionChangedEventArgs : EventArgs
    {
        public EditorGeneralAdditionalFilesSelectionChangedEventArgs(int iSelectedIndex)
        {
            SelectedIndex = iSelectedIndex;
        }

        public int SelectedIndex { get; }
    }

    /// <summary>
    /// SelectedIndex is the item to move. MoveUp true shifts it one place toward index 0, and false
    /// one place toward the end.
    /// </summary>
    public class EditorGeneralAdditionalFilesOrderChangedEventArgs : EditorGeneralAdditionalFilesSelectionChangedEventArgs
    {
        public EditorGeneralAdditionalFilesOrderChangedEventArgs(int iSelectedIndex, bool bMoveUp) : base(iSelectedIndex)
        {
            MoveUp = bMoveUp;
        }

        public bool MoveUp { get;}
    }
}
