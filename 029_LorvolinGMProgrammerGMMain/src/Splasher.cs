/*
 * Shows a splash form on its own background thread and lets other threads update or close it
 * through static state. Show starts the thread only when none exists; that thread creates the
 * form, raises FormCreated, then runs its message loop. Close runs the form's Close on that thread
 * and clears both fields, so a later Show can start again.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GM.Main
{
    class Splasher
    {

        private static SplashForm form;
        private static Thread thread;

        public static event EventHandler<EventArgs> FormCreated;

        public static void Show()
        {
            if (thread != null)
            {
                return;
            }
            thread = new Thread(ThreadProc);
            // Background, so the splash thread does not keep the process alive.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Close()
        {
            if (form == null || thread == null)
            {
                return;
            }
            try
            {
                // Invoke runs Close on the thread that created the form.
                form.Invoke(new MethodInvoker(form.Close));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            form = null;
            thread = null;
        }

        public static void SetStatusInfo(string profile, string currentJob, int completedJobs, int totalJobs)
        {
            if (form == null)
            {
                return;
            }
            form.SetStatusInfo(profile, currentJob, completedJobs, totalJobs);
        }

        // this method is passed to the thread
        private static void ThreadProc()
        {
            form = new SplashForm();
            OnFormCreated();
            Application.Run(form);
        }

        private static void OnFormCreated()
        {
            if (FormCreated != null)
            {
                FormCreated(typeof(Splasher), EventArgs.Empty);
            }
        }
    }
}
