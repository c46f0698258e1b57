/*
 * Opens the new-control dialog at its saved position. If the user confirms, it replaces the form's
 * control and model with a new one created at the chosen path and adds that path to the form's
 * pick list. Dialog state is stored only after OK. The wait cursor is reset in a finally block, so
 * the default cursor comes back even when creation throws.
 */
using _3S.ElreVia.Controls.Common;
using _3S.ElreVia.Core.Components;
using System;
using _3S.ElreVia.Html5ControlEditor;
using _3S.ElreVia.VisualToolsUtilities;
using _3S.ElreVia.VisualToolsUtilities.Commands;
using PELTELOR.Html5ControlEditor.Editor;

namespace PELTELOR.Html5ControlEditor.Commands
{
    [TypeGuid("{9769F124-1C9A-463f-A5A4-1D47B92B5176}")]
    public class FileNewCommand : _3S.ElreVia.VisualToolsUtilities.Commands.FileNewCommand
    {
        #region Base overrides

        public override string Name
        {
            get { return Properties.Resources.FileNew_Name; }
        }

        public override string Tooltip
        {
            get { return Properties.Resources.FileNew_Tooltip; }
        }

        public override void Execute(MainFormBase form, object args)
        {
            // The form owns the dialog and receives the new model, so a null form is rejected
            // before anything is shown.
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }
            NewHtml5ControlDlg dlg = new NewHtml5ControlDlg();
            // A fixed id keys the stored dialog state, so each opening restores the state saved by
            // the last confirmed one.
            var id = new Guid("{23E272F2-AB85-4885-B39E-E0852B9177BB}");
            DialogHelper.RestoreStateWithPosition(dlg, id);
            if (dlg.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
            {
                DialogHelper.StoreState(dlg, id);
                try
                {
                    form.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // This assignment is made only after the dialog returned OK, and the path
                    // reaching it has passed the dialog's own checks on folder and file.
                    form.ControlAndModel = Html5ControlAndModel.CreateNew(dlg.Path);
                    FileCommandHelper.AddPickListItem(form, dlg.Path);
                }
                finally
                {
                    form.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
        }

        #endregion
    }
}
