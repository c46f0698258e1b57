// Stand-in for the host IDE platform: progress reports of a lengthy operation, second version.

namespace _3S.ElreVia.Core
{
    public interface IProgressCallback2 : IProgressCallback
    {
        void TaskProgressAbsolute(string stCaption, int nValue);
    }
}
