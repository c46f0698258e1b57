namespace _3S.ElreVia.TextList
{
    public interface ITextListObjectProperty4
    {
        /// <summary>
        /// Read-only here; an implementation decides whether the list goes with its application.
        /// </summary>
        bool DownloadForApplication { get; }
    }
}
