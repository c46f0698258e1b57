// Stand-in for the host IDE platform: the program's message boxes, with the product's caption.
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.MessageBoxes
{
    public static class DisplayMessage
    {
        public static string Caption { get; set; }

        public static void Error(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Warning(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
