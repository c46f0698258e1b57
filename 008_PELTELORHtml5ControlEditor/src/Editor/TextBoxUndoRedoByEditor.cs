/*
 * Text box that returns true from HandleStandardCommandByView for the edit-undo and edit-redo
 * command ids and false for every other id. This tells the surrounding view that this box claims
 * those two standard commands. Its undo and redo can then go through the editor's own undo
 * actions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using _3S.ElreVia.Core.Views;

namespace PELTELOR.Html5ControlEditor.Editor
{
    public class TextBoxUndoRedoByEditor : TextBox, ISuppressStandardControlHandling
    {
        private IContainer components;

        public TextBoxUndoRedoByEditor()
        {
            InitializeComponent();
        }

        public bool HandleStandardCommandByView(Guid gdStandardCommand)
        {
            if (gdStandardCommand == Guids.EditUndo || gdStandardCommand == Guids.EditRedo)
                return true;

            return false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            this.components = new Container();
        }
        #endregion
    }
}
