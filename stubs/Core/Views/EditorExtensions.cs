// Stand-in for the host IDE platform: saves an editor through the Save(bool) method the editor declares.
using System;

namespace _3S.ElreVia.Core.Views
{
    public static class EditorExtensions
    {
        public static void Save(this IEditor editor, bool bCommit)
        {
            editor.GetType().GetMethod("Save", new Type[] { typeof(bool) })?.Invoke(editor, new object[] { bCommit });
        }
    }
}
