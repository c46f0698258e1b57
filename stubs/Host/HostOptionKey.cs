// Stand-in for the host IDE platform: a key of the option tree, held in memory, and written to and read from XML (its values in the plain form of a project file).
using System;
using System.Collections.Generic;
using System.Xml.Linq;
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

        /// <summary>The key as an element of the given name: its values, then its sub-keys.</summary>
        internal XElement ToXml(string stName)
        {
            var element = new XElement("Key", new XAttribute("Name", stName));
            foreach (var value in values)
            {
                var valueElement = new XElement("Value", new XAttribute("Name", value.Key));
                HostProjectFile.WriteValue(valueElement, value.Value);
                element.Add(valueElement);
            }
            foreach (var subKey in subKeys)
            {
                element.Add(subKey.Value.ToXml(subKey.Key));
            }
            return element;
        }

        /// <summary>Adds the values and sub-keys that <see cref="ToXml"/> wrote into the element.</summary>
        internal void Read(XElement element)
        {
            foreach (XElement valueElement in element.Elements("Value"))
            {
                values[(string)valueElement.Attribute("Name")] = HostProjectFile.ReadValue(valueElement);
            }
            foreach (XElement subKeyElement in element.Elements("Key"))
            {
                ((HostOptionKey)CreateSubKey((string)subKeyElement.Attribute("Name"))).Read(subKeyElement);
            }
        }
    }
}
