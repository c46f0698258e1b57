// Stand-in for the host IDE platform: the tool box view, docked at the right: lists the tools of the active view (or of the view that last offered them); the first tool is selected when the list changes.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.ToolBox;

namespace _3S.ElreVia.Host
{
    public class HostToolBoxView : UserControl, IView, IToolBoxView
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public HostToolBoxView()
        {
            list.DisplayMember = nameof(IToolBoxItem.Name);
            list.SelectedIndexChanged += (s, e) => SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            Controls.Add(list);
            if (SystemInstances.Engine.Frame is IFrame8 frame)
            {
                frame.ActiveViewChanged += OnActiveViewChanged;
                Disposed += (s, e) => frame.ActiveViewChanged -= OnActiveViewChanged;
            }
            OnActiveViewChanged(this, EventArgs.Empty);
        }

        private void OnActiveViewChanged(object sender, EventArgs e)
        {
            InvalidateItems(SystemInstances.Engine.Frame?.ActiveView as IHasToolBoxItems);
        }

        public event EventHandler SelectedItemChanged;

        public IToolBoxItem SelectedItem
        {
            get => list.SelectedItem as IToolBoxItem;
            set => list.SelectedItem = value;
        }

        public void InvalidateItems(IHasToolBoxItems provider)
        {
            list.BeginUpdate();
            list.Items.Clear();
            foreach (IToolBoxItem item in provider?.ToolBoxItems ?? new IToolBoxItem[0])
            {
                list.Items.Add(item);
            }
            list.EndUpdate();
            if (list.Items.Count > 0)
            {
                list.SelectedIndex = 0;
            }
        }

        public Control Control => this;

        public Control[] Panes => new Control[0];

        public string Caption => "ToolBox";

        public string Description => "The tools of the active editor.";

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public DockingPosition DefaultDockingPosition => DockingPosition.Right;

        public DockingPosition PossibleDockingPositions => DockingPosition.Right;

        public bool CanExecuteStandardCommand(Guid commandGuid) => false;

        public void ExecuteStandardCommand(Guid commandGuid)
        {
        }
    }
}
