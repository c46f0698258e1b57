// Stand-in for the host IDE platform: the Add Object dialog: the factory's wizard page (or a plain name box), validated on OK.
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    public class HostAddObjectDialog : Form
    {
        private readonly Control page;
        private readonly Control nameControl;

        public HostAddObjectDialog(IObjectFactory factory, string stDefaultName)
        {
            Text = "Add " + factory.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            page = factory.WizardPage;
            nameControl = factory.ObjectNameControl;
            if (page == null)
            {
                nameControl = new TextBox { Location = new Point(60, 12), Width = 300 };
                page = new Panel { Size = new Size(380, 40) };
                page.Controls.Add(new Label { Text = "Name:", Location = new Point(8, 15), AutoSize = true });
                page.Controls.Add(nameControl);
            }
            if (nameControl != null)
            {
                nameControl.Text = stDefaultName;
            }
            page.Location = new Point(0, 0);
            var ok = new Button { Text = "Add", DialogResult = DialogResult.None, Location = new Point(page.Width - 170, page.Height + 10) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(page.Width - 85, page.Height + 10) };
            ok.Click += (s, e) => Accept();
            Controls.AddRange(new[] { page, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(page.Width, page.Height + 45);
        }

        public string ObjectName => nameControl?.Text.Trim() ?? string.Empty;

        private void Accept()
        {
            string stMessage = null;
            Control failedControl = null;
            if (page is IValidateableControl validateable && !validateable.Validate(ref stMessage, ref failedControl))
            {
                SystemInstances.Engine.MessageService.Error(stMessage);
                failedControl?.Focus();
                return;
            }
            if (ObjectName.Length == 0)
            {
                SystemInstances.Engine.MessageService.Error("Enter a name for the new object.");
                nameControl?.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            // The wizard page belongs to its factory, which reads it when it creates the object.
            if (disposing)
            {
                Controls.Remove(page);
            }
            base.Dispose(disposing);
        }
    }
}
