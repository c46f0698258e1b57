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

        public string[] ValueNames => new List<string>(values.Keys).ToArray();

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

        public IOptionKey OpenSubKey(string stSubKeyName)
        {
            HostOptionKey key = this;
            foreach (string name in stSubKeyName.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!key.subKeys.TryGetValue(name, out key))
                {
                    return null;
                }
            }
            return key;
        }

        public void DeleteValue(string stValueName)
        {
            values.Remove(stValueName);
        }

        internal void Write(System.IO.TextWriter writer, string stPath)
        {
            foreach (var value in values)
            {
                writer.WriteLine("{0}\t{1}\t{2}\t{3}", stPath, value.Key, value.Value?.GetType().FullName, value.Value);
            }
            foreach (var subKey in subKeys)
            {
                subKey.Value.Write(writer, stPath + "\\" + subKey.Key);
            }
        }
    }
}
