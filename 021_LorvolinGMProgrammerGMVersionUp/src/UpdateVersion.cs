using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMVersionUp
{
    /// <summary>
    /// The firmware files of the version up folder, by product number. A firmware file is named
    /// "ProductNo_Version", for example "AGM1X64D2_1.2.0.0.bin"; a "/" of a product number is left
    /// out of the file name ("AGM1CSEC16TP_1.2.0.0.bin").
    /// </summary>
    public class UpdateVersion
    {
        public UpdateVersion()
        {
            string folder = GMOptionsHelper.VersionUpPath;
            this.FilePath = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            this.FlashDir(this.FilePath);
        }

        /// <summary>
        /// The folder listing the versions were last read from.
        /// </summary>
        public string[] FilePath { get; set; }

        /// <summary>
        /// The versions found for each product number, oldest first.
        /// </summary>
        public Dictionary<string, List<VersionItem>> UpdateVersionAndProductNo { get; } = new Dictionary<string, List<VersionItem>>();

        /// <summary>
        /// Reads the product number and version of each file; files not named that way are left out.
        /// </summary>
        public void FlashDir(string[] files)
        {
            this.UpdateVersionAndProductNo.Clear();
            foreach (string file in files)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                int separator = name.LastIndexOf('_');
                Version version;
                if (separator <= 0 || !Version.TryParse(name.Substring(separator + 1).TrimStart('V', 'v'), out version) || version.Revision < 0)
                {
                    continue;
                }

                string productNo = name.Substring(0, separator);
                productNo = OnlineCommunications.SLOTDEVICENUMBERDICTIONARY.Values.FirstOrDefault(p => p.Replace("/", string.Empty) == productNo) ?? productNo;
                List<VersionItem> versions;
                if (!this.UpdateVersionAndProductNo.TryGetValue(productNo, out versions))
                {
                    versions = new List<VersionItem>();
                    this.UpdateVersionAndProductNo.Add(productNo, versions);
                }

                if (!versions.Any(v => v.Version == version.ToString()))
                {
                    versions.Add(new VersionItem() { Version = version.ToString(), Path = file });
                }
            }

            foreach (List<VersionItem> versions in this.UpdateVersionAndProductNo.Values)
            {
                versions.Sort((a, b) => Version.Parse(a.Version).CompareTo(Version.Parse(b.Version)));
            }
        }
    }
}
