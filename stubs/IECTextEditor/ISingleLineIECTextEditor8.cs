// Stand-in for the host IDE platform: a one-line editor of IEC text with the input assistant and completion lists.
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.InputAssistant;

namespace _3S.ElreVia.IECTextEditor
{
    public interface ISingleLineIECTextEditor8 : ISingleLineIECTextEditor2
    {
        Control Control { get; }

        bool ConsiderIntelliSenseOptions { get; set; }

        bool AcceptsEnter { get; set; }

        bool AcceptsTab { get; set; }

        bool AcceptsEscape { get; set; }

        IInputAssistantCategory[] InputAssistantCategories { get; set; }

        Font Font { get; set; }

        Color BackColor { get; set; }

        Color ForeColor { get; set; }

        string CueText { get; set; }

        int SelectionStart { get; }

        int SelectionLength { get; }

        void Select(int nStart, int nLength);

        void SetIntelliSenseItemsCallback(IntelliSenseItemsCallback callback);
    }
}
