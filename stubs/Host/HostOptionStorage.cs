// Stand-in for the host IDE platform: the option trees of the user, the project and the machine, held in memory.
using System;
using System.Collections.Generic;
using System.IO;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{BE46D7F1-DF4D-4245-ACD5-8BA413AE29B6}"), SystemInterface("_3S.ElreVia.Core.Options.IOptionStorage")]
    public class HostOptionStorage : IOptionStorage
    {
        private readonly Dictionary<OptionRoot, HostOptionKey> roots = new Dictionary<OptionRoot, HostOptionKey>();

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
            var writer = new StreamWriter(stream);
            foreach (OptionRoot optionRoot in root == OptionRoot.Empty ? (OptionRoot[])Enum.GetValues(typeof(OptionRoot)) : new[] { root })
            {
                if (optionRoot != OptionRoot.Empty)
                {
                    ((HostOptionKey)GetRootKey(optionRoot)).Write(writer, optionRoot.ToString());
                }
            }
            writer.Flush();
        }
    }
}
