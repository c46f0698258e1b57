// Stand-in for the host IDE platform: the frame interface the customisation parts look for.

namespace _3S.ElreVia.Core.Views
{
    public interface IFrame18 : IFrame8
    {
    }
}
