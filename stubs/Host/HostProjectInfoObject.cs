// Stand-in for the host IDE platform: a project information object held in memory; hidden from the navigators, it is opened by its command.
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectInfoObject;

namespace _3S.ElreVia.Host
{
    public class HostProjectInfoObject : IProjectInfoObject, IHiddenObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public IMetaObject MetaObject { get; set; }

        public bool CanRename => false;

        public bool ContainsValue(string stKey)
        {
            return values.ContainsKey(stKey);
        }

        public object GetValue(string stKey)
        {
            return values.TryGetValue(stKey, out object value) ? value : null;
        }

        public void SetValue(string stKey, object value)
        {
            values[stKey] = value;
        }
    }
}
