using System;
using System.Text;

namespace _3S.ElreVia.TextList
{
    public interface ITextListFileDownloadProvider
    {
        /// <summary>
        /// preferredEncoding is passed by ref, so an implementation may leave it unchanged.
        /// </summary>
        bool HasPreferredEncodingForApplication(Guid applicationGuid, ref Encoding preferredEncoding);
    }
}
