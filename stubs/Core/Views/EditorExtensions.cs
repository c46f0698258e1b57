// Stand-in for the host IDE platform: reads the object an editor edits, fetches it to modify (through the editor's own GetObjectToModify() where it declares one); saves an editor through the Save(bool) method the editor declares.
using System;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Core.Views
{
    public static class EditorExtensions
    {
        public static IMetaObject GetObjectToRead(this IEditor editor)
        {
            return SystemInstances.ObjectMgr.GetObjectToRead(editor.ProjectHandle, editor.ObjectGuid);
        }

        public static IMetaObject GetObjectToModify(this IEditor editor)
        {
            var own = editor.GetType().GetMethod("GetObjectToModify", Type.EmptyTypes);
            return own != null ? (IMetaObject)own.Invoke(editor, null) : SystemInstances.ObjectMgr.GetObjectToModify(editor.ProjectHandle, editor.ObjectGuid);
        }

        public static void Save(this IEditor editor, bool bCommit)
        {
            editor.GetType().GetMethod("Save", new Type[] { typeof(bool) })?.Invoke(editor, new object[] { bCommit });
        }
    }
}
