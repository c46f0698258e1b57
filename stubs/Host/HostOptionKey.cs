// Stand-in for the host IDE platform: a key of the option tree, held in memory.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Options;

namespace _3S.ElreVia.Host
{
    public class HostOptionKey : IOptionKey
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, HostOptionKey> subKeys = new Dictionary<string, HostOptionKey>(StringComparer.OrdinalIgnoreCase);

        public object this[string stValueName]
        {
            get => values.TryGetValue(stValueName, out object value) ? value : throw new KeyNotFoundException("No option value " + stValueName);
            set => values[stValueName] = value;
        }

        public bool HasValue(string stValueName, Type type)
        {
            return values.TryGetValue(stValueName, out object value) && (value == null ? !type.IsValueType : type.IsInstanceOfType(value));
        }

        public IOptionKey CreateSubKey(string stSubKeyName)
        {
            IOptionKey key = this;
            foreach (string name in stSubKeyName.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var hostKey = (HostOptionKey)key;
                if (!hostKey.subKeys.TryGetValue(name, out HostOptionKey subKey))
                {
                    subKey = new HostOptionKey();
                    hostKey.subKeys.Add(name, subKey);
                }
                key = subKey;
            }
            return key;
        }
    }
}
