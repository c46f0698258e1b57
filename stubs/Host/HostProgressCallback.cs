// Stand-in for the host IDE platform: the progress of a lengthy operation, shown as a wait cursor; nothing asks to abort it.
using System.Windows.Forms;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.Host
{
    public class HostProgressCallback : IProgressCallback
    {
        public HostProgressCallback()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public bool Abortable { get; set; }

        public bool Aborting => false;

        public void NextTask(string stTask, int nTotalSteps, string stUnit)
        {
        }

        public void TaskProgress(string stText, int nStep)
        {
        }

        public void Finish()
        {
            Cursor.Current = Cursors.Default;
        }
    }
}
