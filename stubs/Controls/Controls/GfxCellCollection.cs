// Stand-in for the host IDE platform: the cells selected in a graphical editor control.
using System.Collections.Generic;

namespace _3S.ElreVia.Controls.Controls
{
    public class GfxCellCollection : List<object>
    {
    }
}
