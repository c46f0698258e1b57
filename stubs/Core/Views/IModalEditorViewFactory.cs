// Stand-in for the host IDE platform: creates editors that edit their object in a modal dialog.
using System;
using System.Drawing;

namespace _3S.ElreVia.Core.Views
{
    public interface IModalEditorViewFactory
    {
        string Name { get; }

        string Description { get; }

        Icon SmallIcon { get; }

        Icon LargeIcon { get; }

        bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes);

        IModalEditorView Create();
    }
}
