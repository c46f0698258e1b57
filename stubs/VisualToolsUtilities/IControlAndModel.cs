// Stand-in for the host IDE platform: a document open in a visual tool: its model, the control that edits it and its undo history.
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualToolsUtilities
{
    public interface IControlAndModel
    {
        Control Control { get; }

        IUndoManager UndoManager { get; }
    }
}
