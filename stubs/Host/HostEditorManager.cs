// Stand-in for the host IDE platform: the open object editors; saving reloads nothing, as the stand-in's objects are saved when an editor sets them.
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    public class HostEditorManager : IEditorManager
    {
        private readonly List<IEditor> editors = new List<IEditor>();

        public void AddEditor(IEditor editor)
        {
            if (!editors.Contains(editor))
            {
                editors.Add(editor);
            }
        }

        public void CloseEditor(IEditor editor)
        {
            editors.Remove(editor);
        }

        public void SaveEditor(IEditor editor, bool bCommit)
        {
            editor.Save(bCommit);
        }

        public void SaveAllEditors(bool bCommit)
        {
            editors.ForEach(e => e.Save(bCommit));
        }
    }
}
