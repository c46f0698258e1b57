// Stand-in for the host IDE platform: reads icons and cursors embedded in the plug-in assemblies.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.Host
{
    public class HostResourceManager : IResourceManager
    {
        public Icon GetIcon(Type type, string resourceName)
        {
            using (Stream stream = type.Assembly.GetManifestResourceStream(resourceName))
            {
                return stream == null ? null : new Icon(stream);
            }
        }

        public string GetString(Type type, string stName)
        {
            return new System.Resources.ResourceManager(type).GetString(stName);
        }

        public Cursor GetCursor(Type type, string resourceName)
        {
            Stream stream = type.Assembly.GetManifestResourceStream(resourceName);
            return stream == null ? null : new Cursor(stream);
        }
    }
}
