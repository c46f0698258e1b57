using System.Linq;
using _3S.ElreVia.AlarmConfigurationEditors.Compare.TreeBuilder;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.RuntimeStorage;

namespace _3S.ElreVia.AlarmConfigurationEditors.Compare.Nodes
{
    /// <summary>
    /// The file limit of a storage object; taking over the other side replaces all its children,
    /// that is, the whole limit.
    /// </summary>
    internal sealed class FileLimitRootDiffNode : ProviderDiffNode, IDiffGenericNodeWithAttribute, IDiffGenericNodeWithReplacableChildren
    {
        internal FileLimitRootDiffNode(IDiffGenericContentProviderBase provider, IFileLimit fileLimit)
            : base(provider)
        {
            FileLimit = fileLimit;
        }

        internal IFileLimit FileLimit { get; }

        public override string Text
        {
            get { return Strings.FileLimit_Name; }
        }

        public bool HasAttribute(string stAttribute)
        {
            return stAttribute == NodeUtilities.ATTRIBUTE_FILE_LIMIT_ROOT_NODE;
        }

        /// <summary>The children from the index on are replaced by those of the source's file limit.</summary>
        public void ReplaceChildren(IObject target, int nIndex, IDiffGenericNode source)
        {
            while (Children.Count > nIndex)
                Children.RemoveAt(nIndex);
            foreach (IDiffGenericNode child in source.Children.ToList())
                AddChild(child);
        }
    }
}
