// Stand-in for the host IDE platform: the File > New Project dialog: the registered project wizards, the new project's name and its folder.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostNewProjectDialog : Form
    {
        private readonly ListBox wizards = new ListBox { Name = "wizards", Location = new Point(12, 12), Size = new Size(400, 80) };
        private readonly TextBox projectName = new TextBox { Name = "projectName", Location = new Point(90, 104), Width = 322 };
        private readonly TextBox projectLocation = new TextBox { Name = "projectLocation", Location = new Point(90, 134), Width = 322 };

        public HostNewProjectDialog(string stDefaultName)
        {
            Text = "New Project";
            ClientSize = new Size(424, 204);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            PlugInCache cache = ComponentManager.Singleton.PlugInCache;
            foreach (Guid wizardGuid in cache.GetTypesFast(typeof(IProjectWizard).FullName, null).OrderBy(g => cache.GetType(g).Name))
            {
                wizards.Items.Add(new WizardEntry(wizardGuid, cache.GetType(wizardGuid).Name));
            }
            if (wizards.Items.Count > 0)
            {
                wizards.SelectedIndex = 0;
            }
            projectName.Text = stDefaultName;
            projectLocation.Text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(256, 170) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(337, 170) };
            Controls.AddRange(new Control[] { wizards, new Label { Text = "Name:", Location = new Point(12, 107), AutoSize = true }, projectName,
                new Label { Text = "Location:", Location = new Point(12, 137), AutoSize = true }, projectLocation, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The Guid of the chosen wizard (empty when none is registered).</summary>
        public Guid WizardGuid => (wizards.SelectedItem as WizardEntry)?.Guid ?? Guid.Empty;

        public string ProjectName => projectName.Text;

        public string ProjectLocation => projectLocation.Text;

        private class WizardEntry
        {
            public WizardEntry(Guid guid, string stName)
            {
                Guid = guid;
                Name = stName;
            }

            public Guid Guid { get; }

            public string Name { get; }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
