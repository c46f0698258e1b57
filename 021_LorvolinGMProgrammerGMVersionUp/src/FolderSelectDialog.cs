using System;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon.Control
{
    /// <summary>
    /// Lets the user choose a folder; FileName holds the chosen folder.
    /// </summary>
    public class FolderSelectDialog
    {
        public string Title { get; set; }

        public string InitialDirectory { get; set; }

        public string FileName { get; private set; }

        /// <summary>
        /// Returns true when a folder was chosen.
        /// </summary>
        public bool ShowDialog(IntPtr hWndOwner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog() { Description = this.Title, SelectedPath = this.InitialDirectory })
            {
                if (dialog.ShowDialog(new WindowWrapper(hWndOwner)) != DialogResult.OK)
                {
                    return false;
                }

                this.FileName = dialog.SelectedPath;
                return true;
            }
        }
    }
}
