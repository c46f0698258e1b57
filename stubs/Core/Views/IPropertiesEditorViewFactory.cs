// Stand-in for the host IDE platform: a factory of properties editor views.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Core.Views
{
    public interface IPropertiesEditorViewFactory
    {
        IPropertiesEditorView Create(IMetaObjectStub mos);
    }
}
