// Stand-in for the host IDE platform: the tool box view: the tools of the active view, one of them selected.
using System;

namespace _3S.ElreVia.ToolBox
{
    public interface IToolBoxView
    {
        IToolBoxItem SelectedItem { get; set; }

        event EventHandler SelectedItemChanged;

        void InvalidateItems(IHasToolBoxItems provider);
    }
}
