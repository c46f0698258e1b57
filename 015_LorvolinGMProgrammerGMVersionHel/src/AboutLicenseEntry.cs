namespace Lorvolin.GMProgrammer.GMVersionHelp.AP
{
    internal abstract class AboutLicenseEntry
    {
        protected AboutLicenseEntry(string title)
        {
            Title = title;
        }

        internal string Title { get; private set; }

        internal abstract string Contents { get; }

        /// <summary>
        /// The list box shows the entry by this text.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
