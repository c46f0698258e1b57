/*
 * Helpers for async tasks. CallAsyncTask hands a task off without awaiting it, and WaitAsyncTask
 * blocks until the task completes while pumping Windows Forms messages every 10 ms.
 */
using System.Threading.Tasks;

using _3S.ElreVia.Utilities;
using System.Windows.Forms;
using System.Threading;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    internal static class TaskHandling
    {
        internal static void CallAsyncTask(Task task)
        {
            _ = Task.Run(() => task);
        }

        internal static void WaitAsyncTask(Task task)
        {
            while (!task.IsCompleted)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

    }
}
