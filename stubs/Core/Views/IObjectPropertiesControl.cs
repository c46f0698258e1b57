// Stand-in for the host IDE platform: a control of the object properties dialog.

namespace _3S.ElreVia.Core.Views
{
    public interface IObjectPropertiesControl
    {
        void ChangesCommitted();
    }
}
