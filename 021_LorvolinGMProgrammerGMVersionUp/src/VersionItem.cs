namespace Lorvolin.GMProgrammer.GMVersionUp
{
    /// <summary>
    /// A firmware version offered in the grid's combo box and the file that holds it.
    /// </summary>
    public class VersionItem
    {
        public string Version { get; set; }

        public string Path { get; set; }
    }
}
