/*
 * Registers a modeless editor view for objects implementing IGMCAMObject. The host reads its
 * icons, name and description from resources, asks AcceptsObjectType whether an object qualifies,
 * and calls Create to get a new GMCAMEditor instance.
 */
using _3S.ElreVia.Core.Views;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using Lorvolin.GMProgrammer.GMCAMEditor;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;
using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    [TypeGuid("{0529EFD0-6954-4150-8EDA-55899D603758}")]
    public class CAMEditorFactory : IModelessEditorViewFactory
    {
        public static Guid TypeGuid
        {
        get
        {
            // Reads the GUID back from this class's own TypeGuid attribute, so the property always
            // matches the attribute above; index 0 relies on that attribute being present.
            return ((_3S.ElreVia.Core.Components.TypeGuidAttribute)typeof(CAMEditorFactory).GetCustomAttributes(typeof(_3S.ElreVia.Core.Components.TypeGuidAttribute), false)[0]).Guid;
        }
        }

        public System.Drawing.Icon LargeIcon
        {
            get
            {
                return Resources.CAMObjectLarge;
            }
        }

        public System.Drawing.Icon SmallIcon
        {
            get
            {
                return Resources.CAMObjectSmall;
            }
        }

        public string Description
        {
            get
            {
                return Resources.CamEditorFactory_Description;
            }
        }

        public string Name
        {
            get
            {
                return Resources.CamEditorFactory_Name;
            }
        }

        public IEditorView Create()
        {
            return new GMCAMEditor();
        }

        public bool AcceptsObjectType(Type objectItfType, Type[] embeddedObjectItfTypes)
        {
            // Only the main object's interface type decides; the embedded types are ignored, so
            // objects with embedded children are still accepted.
            return typeof(IGMCAMObject).IsAssignableFrom(objectItfType);
        }

    }

}
