using System.IO;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.TextList
{
    public interface ITextListDownloadProcessor
    {
        /// <summary>
        /// bAborted is an out parameter, so it must be set on every return.
        /// </summary>
        bool ProcessStream(IProgressCallback cb, Stream downloadStream, string stLocalFileName, string stTargetFileName, ISyncOnlineFileFactory optFileFactory, out bool bAborted);
    }
}
