// Stand-in for the host IDE platform: creates the library manager's view of a library item.
using System;
using System.Windows.Forms;
using _3S.ElreVia.LibManObject;

namespace _3S.ElreVia.LibManEditor
{
    public interface ILibManEditorViewFactory
    {
        Control CreateView(ILibManItem libManItem, int nProjectHandle, Guid signatureObjectGuid);
    }
}
