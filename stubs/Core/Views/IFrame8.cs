// Stand-in for the host IDE platform: a frame that tells when the active view changes.
using System;

namespace _3S.ElreVia.Core.Views
{
    public interface IFrame8 : IFrame
    {
        event EventHandler ActiveViewChanged;
    }
}
