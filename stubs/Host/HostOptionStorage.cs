// Stand-in for the host IDE platform: the option trees of the user, the project and the machine, held in memory; the user's and the machine's are read from a file of the user's application-data folder when the host starts and written to it when the program ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{BE46D7F1-DF4D-4245-ACD5-8BA413AE29B6}"), SystemInterface("_3S.ElreVia.Core.Options.IOptionStorage")]
    public class HostOptionStorage : IOptionStorage, ISystemInstanceRequiresInitialization
    {
        private static readonly OptionRoot[] KeptRoots = { OptionRoot.User, OptionRoot.Machine };

        private readonly Dictionary<OptionRoot, HostOptionKey> roots = new Dictionary<OptionRoot, HostOptionKey>();

        public HostOptionStorage()
        {
            if (File.Exists(FilePath))
            {
                foreach (XElement element in XElement.Load(FilePath).Elements("Key"))
                {
                    ((HostOptionKey)GetRootKey((OptionRoot)Enum.Parse(typeof(OptionRoot), (string)element.Attribute("Name")))).Read(element);
                }
            }
        }

        /// <summary>The file that keeps the user's and the machine's option trees between starts.</summary>
        private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ElreViaHost", "Options.xml");

        public void OnAllSystemInstancesAvailable()
        {
            SystemInstances.Engine.Exiting += () =>
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                ToXml(KeptRoots).Save(FilePath);
            };
        }

        public IOptionKey GetRootKey(OptionRoot root)
        {
            if (!roots.TryGetValue(root, out HostOptionKey key))
            {
                key = new HostOptionKey();
                roots.Add(root, key);
            }
            return key;
        }

        public void Save(OptionRoot root, Stream stream)
        {
            ToXml(root == OptionRoot.Empty ? ((OptionRoot[])Enum.GetValues(typeof(OptionRoot))).Where(r => r != OptionRoot.Empty) : new[] { root }).Save(stream);
        }

        // Each root is named by its number, as some of the roots' names are aliases of one number.
        private XElement ToXml(IEnumerable<OptionRoot> optionRoots)
        {
            return new XElement("Options", optionRoots.Select(r => ((HostOptionKey)GetRootKey(r)).ToXml(r.ToString("D"))));
        }
    }
}
