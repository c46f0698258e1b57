// Stand-in for the host IDE platform: the text editor control of IEC code.
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.IECTextEditor
{
    public interface IIECTextEditor
    {
        IEditor Editor { get; }
    }
}
