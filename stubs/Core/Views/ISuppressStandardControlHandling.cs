// Stand-in for the host IDE platform: a control that leaves some standard commands to its view.
using System;

namespace _3S.ElreVia.Core.Views
{
    public interface ISuppressStandardControlHandling
    {
        bool HandleStandardCommandByView(Guid gdStandardCommand);
    }
}
