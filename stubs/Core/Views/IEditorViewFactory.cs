// Stand-in for the host IDE platform: creates editor views for the object types it accepts.
using System;
using System.Drawing;

namespace _3S.ElreVia.Core.Views
{
    public interface IEditorViewFactory
    {
        string Name { get; }

        string Description { get; }

        Icon SmallIcon { get; }

        Icon LargeIcon { get; }

        bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes);

        IEditorView Create();
    }
}
