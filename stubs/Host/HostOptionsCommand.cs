// Stand-in for the host IDE platform: Tools > Options: a dialog with one page per registered option editor; OK saves every page that was opened.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{F9B40DCF-C072-467B-B4F6-A5D8BEFE7DFD}")]
    public class HostOptionsCommand : IStandardCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostToolsCategory)).Guid;

        public string Name => "Options...";

        public string Description => "Shows the options of the user and the project.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public string[] BatchCommand => new[] { "tools", "options" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            return new string[0];
        }

        public void ExecuteBatch(string[] arguments)
        {
            using (Form dialog = CreateDialog())
            {
                dialog.ShowDialog(SystemInstances.FrameForm);
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }

        public static Form CreateDialog()
        {
            var dialog = new Form { Text = "Options", Size = new Size(640, 480), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false };
            var pages = new TabControl { Dock = DockStyle.Fill };
            var editors = ComponentManager.Singleton.CreateInstances<IOptionEditor>();
            foreach (IOptionEditor editor in editors)
            {
                pages.TabPages.Add(new TabPage(editor.Name) { Tag = editor, ToolTipText = editor.Description });
            }
            pages.SelectedIndexChanged += (s, e) => CreatePageControl(pages.SelectedTab);
            dialog.Load += (s, e) => CreatePageControl(pages.SelectedTab);
            var okButton = new Button { Text = "OK", Dock = DockStyle.Right };
            var cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            okButton.Click += (s, e) =>
            {
                foreach (TabPage page in pages.TabPages.Cast<TabPage>().Where(p => p.Controls.Count != 0))
                {
                    string stMessage = null;
                    Control failedControl = null;
                    if (!((IOptionEditor)page.Tag).Save(page.Controls[0], ref stMessage, ref failedControl))
                    {
                        pages.SelectedTab = page;
                        SystemInstances.MessageService.Error(stMessage);
                        failedControl?.Focus();
                        return;
                    }
                }
                dialog.DialogResult = DialogResult.OK;
            };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            dialog.Controls.Add(pages);
            dialog.Controls.Add(buttons);
            dialog.CancelButton = cancelButton;
            return dialog;
        }

        private static void CreatePageControl(TabPage page)
        {
            if (page == null || page.Controls.Count != 0)
            {
                return;
            }
            Control control = ((IOptionEditor)page.Tag).CreateControl();
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
        }
    }
}
