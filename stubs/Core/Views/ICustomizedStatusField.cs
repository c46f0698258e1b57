// Stand-in for the host IDE platform: changes how a status field of the frame looks, or hides it.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Core.Views
{
    public interface ICustomizedStatusField
    {
        Guid OriginalStatusFieldGuid { get; }

        Color GetBackColor(IStatusField originalStatusField);

        Color GetForeColor(IStatusField originalStatusField);

        int GetWidth(IStatusField originalStatusField);

        ICommand GetDoubleClickCommand(IStatusField originalStatusField);

        bool IsVisible(IStatusField originalStatusField);
    }
}
