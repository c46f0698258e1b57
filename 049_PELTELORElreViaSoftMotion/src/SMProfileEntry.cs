namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// One library placeholder of a SoftMotion profile: the library it resolves to, and whether it
    /// is inserted into every motion application.
    /// </summary>
    public class SMProfileEntry
    {
        public SMProfileEntry(string stResolution, bool bInsertToplevel)
        {
            Resolution = stResolution;
            InsertToplevel = bInsertToplevel;
        }

        public string Resolution { get; }

        public bool InsertToplevel { get; }
    }
}
