// Stand-in for the host IDE platform: the program's message boxes, with the product's caption; a question is the message service's prompt.
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core;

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

        public static DialogResult Question(string message, MessageBoxButtons buttons)
        {
            var choice = (PromptChoice)Enum.Parse(typeof(PromptChoice), buttons.ToString());
            PromptResult defaultResult = choice == PromptChoice.YesNo || choice == PromptChoice.YesNoCancel ? PromptResult.Yes : PromptResult.OK;
            PromptResult result = SystemInstances.Engine.MessageService.Prompt(message, choice, defaultResult);
            return (DialogResult)Enum.Parse(typeof(DialogResult), result.ToString(), true);
        }
    }
}
