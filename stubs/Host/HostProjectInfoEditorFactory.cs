// Stand-in for the host IDE platform: the host's own project information editor, which is not rebuilt: it accepts no object.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{491EB160-8D6E-4A93-ABE6-4F06198F833A}")]
    public class HostProjectInfoEditorFactory : IModalEditorViewFactory
    {
        public string Name => "Project Information";

        public string Description => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            return false;
        }

        public IModalEditorView Create()
        {
            throw new NotSupportedException("The host's own project information editor is not part of the stand-in.");
        }
    }
}
