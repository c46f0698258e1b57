// Stand-in for the host IDE platform: opens, saves and closes the object editors.
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Core
{
    public interface IEditorManager
    {
        void AddEditor(IEditor editor);

        void CloseEditor(IEditor editor);

        void SaveEditor(IEditor editor, bool bCommit);

        void SaveAllEditors(bool bCommit);
    }
}
