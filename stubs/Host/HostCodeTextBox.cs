// Stand-in for the host IDE platform: the text area of a code editor, where the input assistant and the smart coding commands put their text.
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.InputAssistant;

namespace _3S.ElreVia.Host
{
    public class HostCodeTextBox : TextBox, IInputAssistantTarget
    {
        public HostCodeTextBox()
        {
            Multiline = true;
            AcceptsTab = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
            Font = new Font(FontFamily.GenericMonospace, 9f);
        }

        public bool IsEnabled => Enabled && !ReadOnly;
    }
}
