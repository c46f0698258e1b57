using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.VisualEditor.WebBased;
using _3S.ElreVia.VisualObject;

namespace _3S.ElreVia.VisualEditor
{
    /// <summary>
    /// The document view of a visualisation: its visual editor, with the browser overlay when the
    /// web-based editor is turned on.
    /// </summary>
    public class VisualEditorView : UserControl, ICompoundVisualEditor, IEditor
    {
        public VisualEditor VisualEditor { get; private set; }

        /// <summary>
        /// The view acts as its own editor and its own control.
        /// </summary>
        public IEditor Editor => this;

        public int ProjectHandle { get; private set; }

        public Guid ObjectGuid { get; private set; }

        public Control Control => this;

        /// <summary>
        /// A new array on each call. It holds null before the first Reload.
        /// </summary>
        public Control[] Panes => new Control[] { VisualEditor };

        public string Caption { get; private set; }

        public string Description => Caption;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public DockingPosition DefaultDockingPosition => DockingPosition.Document;

        public DockingPosition PossibleDockingPositions => DockingPosition.Document;

        /// <summary>
        /// No standard command is offered, so ExecuteStandardCommand only throws.
        /// </summary>
        public bool CanExecuteStandardCommand(Guid commandGuid) => false;

        public void ExecuteStandardCommand(Guid commandGuid)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only stores the ids; Reload loads the object.
        /// </summary>
        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
        }

        /// <summary>
        /// Opens a new visual editor on the visualisation as it is stored now.
        /// </summary>
        public void Reload()
        {
            // The cast below expects a visual object, which is the only object type the factory
            // accepts.
            IMetaObject metaObject = APEnvironment.ObjectMgr.GetObjectToRead(ProjectHandle, ObjectGuid);
            Caption = metaObject.Name;
            // Each Reload replaces the editor, so state held by the previous editor is not kept.
            Controls.Clear();
            VisualEditor = new VisualEditor((IVisualObject)metaObject.Object) { Dock = DockStyle.Fill };
            Controls.Add(VisualEditor);
            // Checked on every Reload, so the overlay follows the current state of the web-based
            // editor.
            if (WebBasedEditorState.IsActive)
            {
                VisualEditor.ShowWebBasedEditor();
            }
        }
    }
}
