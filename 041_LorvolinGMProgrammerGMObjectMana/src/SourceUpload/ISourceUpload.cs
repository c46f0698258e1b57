using _3S.ElreVia.Core.Online;

namespace Lorvolin.GMProgrammer.GMObjectManagement.SourceUpload
{
    internal interface ISourceUpload
    {
        void Upload();

        /// <summary>
        /// Variant of Upload that takes the online device and the upload path from the caller.
        /// </summary>
        void UploadWithParameters(IOnlineDevice10 online, string stPathForUpload);
    }
}
