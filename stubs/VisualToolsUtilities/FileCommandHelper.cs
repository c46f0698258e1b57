// Stand-in for the host IDE platform: the recent-files pick list of a visual tool.

namespace _3S.ElreVia.VisualToolsUtilities
{
    public static class FileCommandHelper
    {
        public static void AddPickListItem(MainFormBase form, string stPath)
        {
            form.PickList.Remove(stPath);
            form.PickList.Insert(0, stPath);
        }
    }
}
