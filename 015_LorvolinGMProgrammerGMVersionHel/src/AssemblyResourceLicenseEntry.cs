/*
 * Supplies a license entry whose text comes from a manifest resource embedded in a given assembly,
 * loaded on the first read of Contents and kept in a field for every later read.
 */
using System.IO;
using System.Reflection;

namespace Lorvolin.GMProgrammer.GMVersionHelp.AP
{
    internal class AssemblyResourceLicenseEntry : AboutLicenseEntry
    {
        private string contents = null;

        internal AssemblyResourceLicenseEntry(string title, Assembly assembly, string resourceName)
            : base(title)
        {
            Assembly = assembly;
            ResourceName = resourceName;
        }

        internal Assembly Assembly { get; private set; }

        internal string ResourceName { get; set; }

        internal override string Contents
        {
            get
            {
                // A null field means not loaded yet; after the first load the cached text is
                // returned, so setting ResourceName later does not change Contents.
                if (contents == null)
                {
                    Stream stream = Assembly.GetManifestResourceStream(ResourceName);

                    using (TextReader reader = new StreamReader(stream))
                    {
                        contents = reader.ReadToEnd();
                    }
                }
                return contents;
            }
        }
    }
}
