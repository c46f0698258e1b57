namespace _3S.ElreVia.TextList
{
    /// <summary>
    /// The text list's object property (<see cref="SyncDownload.TextListDownloadBase.TextListObjectProperty"/>):
    /// whether the list is downloaded with the application; a list marked not for download stays on the programming system.
    /// </summary>
    public class TextListObjectProperty : ITextListObjectProperty4
    {
        public bool DownloadForApplication { get; set; } = true;
    }
}
