// Stand-in for the host IDE platform: reads the object an editor edits; saves an editor through the Save(bool) method the editor declares.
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

        public static void Save(this IEditor editor, bool bCommit)
        {
            editor.GetType().GetMethod("Save", new Type[] { typeof(bool) })?.Invoke(editor, new object[] { bCommit });
        }
    }
}
