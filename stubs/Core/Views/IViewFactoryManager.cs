// Stand-in for the host IDE platform: finds the editor view factories for an object type.
using System;

namespace _3S.ElreVia.Core.Views
{
    public interface IViewFactoryManager
    {
        Guid GetDefaultEditorViewFactory(Type objectType, Type[] embeddedObjectTypes);

        Guid[] GetEditorViewFactories(Type objectType, Type[] embeddedObjectTypes);

        IEditorViewFactory GetEditorViewFactory(Guid factoryGuid);
    }
}
