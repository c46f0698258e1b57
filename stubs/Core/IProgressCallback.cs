// Stand-in for the host IDE platform: the progress of a lengthy operation, which the user may abort.

namespace _3S.ElreVia.Core
{
    public interface IProgressCallback
    {
        bool Abortable { set; }

        bool Aborting { get; }

        void NextTask(string stTask, int nTotalSteps, string stUnit);

        void TaskProgress(string stText, int nStep);

        void Finish();
    }
}
