// Stand-in for the host IDE platform: the text box cell editor of a tree table.

namespace _3S.ElreVia.Controls.Controls
{
    public class TextBoxTreeTableViewEditor : ITreeTableViewEditor
    {
        public static ITreeTableViewEditor TextBox { get; } = new TextBoxTreeTableViewEditor();
    }
}
