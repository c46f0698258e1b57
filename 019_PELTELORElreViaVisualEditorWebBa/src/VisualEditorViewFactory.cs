using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.VisualObject;

namespace _3S.ElreVia.VisualEditor
{
    /// <summary>
    /// Opens visualisations in the visual editor.
    /// </summary>
    [TypeGuid("{549E7985-DCB3-4821-8005-D8A34A5DFC73}")]
    public class VisualEditorViewFactory : IEditorViewFactory
    {
        public string Name => "Visual editor";

        public string Description => "Edits the elements of a visualisation.";

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        /// <summary>
        /// Derived object types are accepted too; embedded object types are not looked at.
        /// </summary>
        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            return typeof(IVisualObject).IsAssignableFrom(objectType);
        }

        public IEditorView Create()
        {
            // Each call gives a new view without an object; SetObject and Reload must follow.
            return new VisualEditorView();
        }
    }
}
