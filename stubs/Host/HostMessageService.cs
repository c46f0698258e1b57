// Stand-in for the host IDE platform: the windowed message service: messages go to the message area and to message boxes.
using System;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Controls.MessageBoxes;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.Host
{
    public class HostMessageService : IMessageService5, ISilencableMessageService
    {
        public bool Silent { get; set; }

        public void Error(string stMessage) => Show(stMessage, Severity.Error, MessageBoxIcon.Error);

        public void Warning(string stMessage) => Show(stMessage, Severity.Warning, MessageBoxIcon.Warning);

        public void Information(string stMessage) => Show(stMessage, Severity.Information, MessageBoxIcon.Information);

        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult)
        {
            if (Silent)
            {
                return defaultResult;
            }
            var buttons = (MessageBoxButtons)Enum.Parse(typeof(MessageBoxButtons), choice.ToString(), true);
            DialogResult result = MessageBox.Show(SystemInstances.FrameForm, stMessage, DisplayMessage.Caption, buttons, MessageBoxIcon.Question);
            return (PromptResult)Enum.Parse(typeof(PromptResult), result.ToString());
        }

        public PromptResult Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection)
        {
            selection = Enumerable.Repeat(true, items.Length).ToArray();
            return Prompt(stMessage + Environment.NewLine + string.Join(Environment.NewLine, items), choice, defaultResult);
        }

        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey) => Prompt(stMessage, choice, defaultResult);

        public void ResetStoredResult(string stStoredResultKey)
        {
        }

        public int MultipleChoicePrompt(string stMessage, string[] options, int nInitialSelection, bool bCancellable, string stMessageKey, params object[] messageArguments)
        {
            if (Silent)
            {
                return nInitialSelection;
            }
            using (var form = new Form { Text = DisplayMessage.Caption, Width = 420, Height = 260, StartPosition = FormStartPosition.CenterParent })
            {
                var list = new ListBox { Dock = DockStyle.Fill };
                list.Items.AddRange(options);
                list.SelectedIndex = nInitialSelection;
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.Controls.Add(new Label { Text = stMessage, Dock = DockStyle.Top, Height = 40 });
                form.AcceptButton = ok;
                return form.ShowDialog() == DialogResult.OK ? list.SelectedIndex : (bCancellable ? -1 : nInitialSelection);
            }
        }

        public void Error(string stMessage, string stMessageKey, params object[] messageArguments) => Error(stMessage);

        public void Warning(string stMessage, string stMessageKey, params object[] messageArguments) => Warning(stMessage);

        public void Information(string stMessage, string stMessageKey, params object[] messageArguments) => Information(stMessage);

        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stMessageKey, params object[] messageArguments) => Prompt(stMessage, choice, defaultResult);

        public PromptResult Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, string stMessageKey, params object[] messageArguments) => Prompt(stMessage, items, choice, defaultResult, out selection);

        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, string stMessageKey, params object[] messageArguments) => Prompt(stMessage, choice, defaultResult);

        public void ErrorWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments) => Error(stMessage);

        public void WarningWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments) => Warning(stMessage);

        public void InformationWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments) => Information(stMessage);

        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments) => Prompt(stMessage, choice, defaultResult);

        public PromptResult PromptWithDetails(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments) => Prompt(stMessage, items, choice, defaultResult, out selection);

        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments) => Prompt(stMessage, choice, defaultResult);

        public int MultipleChoicePromptWithDetails(string stMessage, string[] options, int nInitialSelection, bool bCancellable, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments) => MultipleChoicePrompt(stMessage, options, nInitialSelection, bCancellable, stMessageKey, messageArguments);

        public void ErrorWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs) => Error(stMessage);

        public void WarningWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs) => Warning(stMessage);

        public void InformationWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs) => Information(stMessage);

        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs) => Prompt(stMessage, choice, defaultResult);

        public PromptResult PromptWithDetails(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, EventHandler detailsClickHandler, EventArgs detailsClickArgs) => Prompt(stMessage, items, choice, defaultResult, out selection);

        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, EventHandler detailsClickHandler, EventArgs detailsClickArgs) => Prompt(stMessage, choice, defaultResult);

        private void Show(string stMessage, Severity severity, MessageBoxIcon icon)
        {
            SystemInstances.MessageStorage.AddMessage(HostMessageCategory.Instance, new HostMessage(severity, stMessage));
            if (!Silent && SystemInstances.Engine.Frame != null)
            {
                MessageBox.Show(SystemInstances.FrameForm, stMessage, DisplayMessage.Caption, MessageBoxButtons.OK, icon);
            }
        }
    }
}
