// Stand-in for the host IDE platform: keeps the folder of a file dialog between uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Common
{
    public static class FileDialogHelper
    {
        private static readonly Dictionary<Guid, string> folders = new Dictionary<Guid, string>();

        public static void RestoreState(FileDialog dialog, Guid stateGuid)
        {
            if (folders.TryGetValue(stateGuid, out string stFolder))
                dialog.InitialDirectory = stFolder;
        }

        public static void StoreState(FileDialog dialog, Guid stateGuid)
        {
            if (!string.IsNullOrEmpty(dialog.FileName))
                folders[stateGuid] = Path.GetDirectoryName(dialog.FileName);
        }
    }
}
