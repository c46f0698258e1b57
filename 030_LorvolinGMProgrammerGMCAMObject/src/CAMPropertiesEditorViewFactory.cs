using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using Lorvolin.GMProgrammer.GMCAMObject.Properties;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    /// <summary>
    /// The cam page of a GM cam's properties (periodicity, continuity, compile format).
    /// </summary>
    [TypeGuid("{EDEF1E16-A000-4485-B0C0-648277B0501A}")]
    public class CAMPropertiesEditorViewFactory : IEditorViewFactory, IPropertiesEditorViewFactory
    {
        public string Name
        {
            get { return Resources.CamPropertiesName; }
        }

        public string Description
        {
            get { return Resources.CamPropertiesDescription; }
        }

        public Icon SmallIcon
        {
            get { return null; }
        }

        public Icon LargeIcon
        {
            get { return null; }
        }

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            return typeof(IGMCAMObject).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// The page shows only in an object's properties; it opens no editor of its own.
        /// </summary>
        public IEditorView Create()
        {
            return null;
        }

        public IPropertiesEditorView Create(IMetaObjectStub mos)
        {
            return new CAMPropertiesControl();
        }
    }
}
