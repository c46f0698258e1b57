// Stand-in for the host IDE platform: a wizard page control whose input the host validates.

namespace _3S.ElreVia.Core.Views
{
    public interface IValidateableControl
    {
    }
}
