// Stand-in for the host IDE platform: reads icons and cursors embedded in plug-in assemblies.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.Core
{
    public interface IResourceManager
    {
        Icon GetIcon(Type type, string resourceName);

        string GetString(Type type, string stName);

        Cursor GetCursor(Type type, string resourceName);
    }
}
