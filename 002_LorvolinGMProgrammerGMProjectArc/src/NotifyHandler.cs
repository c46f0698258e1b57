using _3S.ElreVia.ProjectArchive;

namespace Lorvolin.GMProgrammer.GMProjectArchive
{
    /// <summary>
    /// Declares no members of its own.
    /// </summary>
    internal class NotifyHandler : IExtractProjectArchiveNotifyHandler3
    {
    }
}
