// Stand-in for the host IDE platform: opens POUs in the stand-in's code editor.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.POUObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{FD7E318A-364C-41CE-9F76-6BBF0B0FF7C4}")]
    public class HostPOUEditorViewFactory : IEditorViewFactory
    {
        public string Name => "POU editor";

        public string Description => "Edits the declaration and the implementation of a POU.";

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            return typeof(IPOUObject).IsAssignableFrom(objectType);
        }

        public IEditorView Create()
        {
            return new HostPOUEditorView();
        }
    }
}
