// Stand-in for the host IDE platform: the main window of a stand-alone visual tool: a File menu of the registered visual-tool commands, Edit > Undo and Redo, and the open document's control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.VisualToolsUtilities.Commands;

namespace _3S.ElreVia.VisualToolsUtilities
{
    public class MainFormBase : Form
    {
        private readonly Panel document = new Panel { Dock = DockStyle.Fill };
        private object controlAndModel;

        public MainFormBase()
        {
            Size = new Size(640, 480);
            var menu = new MenuStrip();
            var file = new ToolStripMenuItem("File");
            foreach (Type type in ComponentManager.Singleton.PlugInCache.Types.Where(t => typeof(FileNewCommand).IsAssignableFrom(t)))
            {
                var command = (FileNewCommand)ComponentManager.Singleton.CreateInstance(TypeGuidAttribute.FromType(type).Guid);
                file.DropDownItems.Add(new ToolStripMenuItem(command.Name, null, (s, e) => command.Execute(this, null)) { ToolTipText = command.Tooltip });
            }
            var edit = new ToolStripMenuItem("Edit");
            var undo = new ToolStripMenuItem("Undo", null, (s, e) => RunEditCommand(Guids.EditUndo)) { ShortcutKeys = Keys.Control | Keys.Z };
            var redo = new ToolStripMenuItem("Redo", null, (s, e) => RunEditCommand(Guids.EditRedo)) { ShortcutKeys = Keys.Control | Keys.Y };
            edit.DropDownItems.AddRange(new ToolStripItem[] { undo, redo });
            edit.DropDownOpening += (s, e) =>
            {
                undo.Enabled = (controlAndModel as IControlAndModel)?.UndoManager.CanUndo ?? false;
                redo.Enabled = (controlAndModel as IControlAndModel)?.UndoManager.CanRedo ?? false;
            };
            menu.Items.AddRange(new ToolStripItem[] { file, edit });
            Controls.Add(document);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        /// <summary>
        /// The open document; setting it shows its control.
        /// </summary>
        public object ControlAndModel
        {
            get => controlAndModel;
            set
            {
                controlAndModel = value;
                document.Controls.Clear();
                if (value is IControlAndModel open)
                {
                    open.Control.Dock = DockStyle.Fill;
                    document.Controls.Add(open.Control);
                }
            }
        }

        public List<string> PickList { get; } = new List<string>();

        /// <summary>
        /// A focused control that leaves the command to its view gets the document's undo history;
        /// any other text box undoes its own typing.
        /// </summary>
        private void RunEditCommand(Guid commandGuid)
        {
            Control focused = ActiveControl;
            while (focused is ContainerControl container && container.ActiveControl != null)
            {
                focused = container.ActiveControl;
            }
            var undoManager = (controlAndModel as IControlAndModel)?.UndoManager;
            if (focused is TextBoxBase textBox && !(focused is ISuppressStandardControlHandling suppress && suppress.HandleStandardCommandByView(commandGuid)))
            {
                textBox.Undo();
            }
            else if (undoManager != null && (commandGuid == Guids.EditUndo ? undoManager.CanUndo : undoManager.CanRedo))
            {
                if (commandGuid == Guids.EditUndo)
                {
                    undoManager.Undo();
                }
                else
                {
                    undoManager.Redo();
                }
            }
        }
    }
}
