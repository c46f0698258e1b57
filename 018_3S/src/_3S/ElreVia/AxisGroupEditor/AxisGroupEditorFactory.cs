/*
 * Provides the editor factory for axis group objects: Create returns a new AxisGroupEditor view,
 * and AcceptsObjectType accepts only object interface types assignable to IAxisGroupObject. The
 * name, description and icon come from resources, and the static TypeGuid is obtained for this
 * type through Guids.FromType.
 */
using System;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Controls;
using _3S.ElreVia.AxisGroupObject;

namespace _3S.ElreVia.AxisGroupEditor
{
    [TypeGuid("{D66ABA92-EDB0-4726-97E2-DF560E6CAA7F}")]
    public class AxisGroupEditorFactory : IModelessEditorViewFactory
    {
        #region IEditorViewFactory Member
        public IEditorView Create()
        {
            return new AxisGroupEditor();
        }
        
        /// <summary>
        /// Only objectItfType decides acceptance, and embeddedObjectItfTypes is ignored;
        /// IAxisGroupObject itself or any interface derived from it passes.
        /// </summary>
        public bool AcceptsObjectType(Type objectItfType, Type[] embeddedObjectItfTypes)
        {
            return typeof(IAxisGroupObject).IsAssignableFrom(objectItfType);
        }

        #endregion

        #region IFactory Member
        /// <summary>
        /// Both icon sizes return the same icon, which IH.LoadIcon loads again from resources on
        /// every read.
        /// </summary>
        public System.Drawing.Icon LargeIcon { get { return SmallIcon; } }
        public System.Drawing.Icon SmallIcon { get { return IH.LoadIcon("AxisGroupObject.ico"); } }
        public string Description { get { return Strings.Factory_Description; } }
        public string Name { get { return Strings.Factory_Name; } }
        #endregion

        public static System.Guid TypeGuid { get { return Guids.FromType<AxisGroupEditorFactory>(); } }
    }
}
