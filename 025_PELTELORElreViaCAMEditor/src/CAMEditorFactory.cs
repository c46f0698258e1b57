/*
 * Lets the host open CAM editor views. Create builds a new CAMEditor, and AcceptsObjectType limits
 * the factory to objects whose interface type is assignable to ICAMObject. Icons are looked up
 * through the engine's resource manager, and the static TypeGuid reads the class's TypeGuid
 * attribute by reflection.
 */
using System;
using _3S.ElreVia.Core.Views;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;



namespace _3S.ElreVia.CAMEditor
{
    [TypeGuid("{75EB7CCB-3892-405d-8F22-5AC2B2CE24B6}")]
    public class CAMEditorFactory : IModelessEditorViewFactory, IEditorViewFactory
    {


        #region IEditorViewFactory Members

        public IEditorView Create()
        {
            return new CAMEditor();
        }

        public bool AcceptsObjectType(Type objectItfType, Type[] embeddedObjectItfTypes)
        {
            // Only the main object type is tested; the embedded types are ignored.
            return typeof(_3S.ElreVia.CAMObject.ICAMObject).IsAssignableFrom(objectItfType);
        }

        public System.Drawing.Icon LargeIcon
        {
            get
            {
                // The cast from IEngine3 to IEngine reaches the resource manager. The type passed
                // in and the resource path together identify the icon.
                return ((IEngine)APEnvironment.Engine).ResourceManager.GetIcon(
                   this.GetType(), "PELTELOR.ElreVia.CAMEditor.Resources.CAMObjectLarge.ico");
            }
        }

        public System.Drawing.Icon SmallIcon
        {
            get
            {
                return ((IEngine)APEnvironment.Engine).ResourceManager.GetIcon(
                   this.GetType(), "PELTELOR.ElreVia.CAMEditor.Resources.CAMObjectSmall.ico");
            }
        }

        public string Description
        {
            get
            {
                return Strings.CamEditorFactory_Description;
            }
        }

        public string Name
        {
            get
            {
                return Strings.CamEditorFactory_Name;
            }
        }

        #endregion

        public static System.Guid TypeGuid
        {
            get
            {
                return ((TypeGuidAttribute)(typeof(CAMEditorFactory).GetCustomAttributes(typeof(TypeGuidAttribute), false)[0])).Guid;
            }
        }
    }
}
