using _3S.ElreVia.AlarmConfigurationEditors.Compare.Nodes;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.RuntimeStorage;

namespace _3S.ElreVia.AlarmConfigurationEditors.Compare.TreeBuilder
{
    /// <summary>Adds the nodes of a part of an object below a compare node.</summary>
    internal interface ITreeBuilder
    {
        void AddChildNodes(DiffNodeBase parent, IDiffGenericNode rightParent, IDiffGenericContentProviderBase provider);
    }

    /// <summary>
    /// Gives the tree builder of a file limit. The storage types of this program describe their
    /// file limits by none, so there is no builder and only the root node is shown.
    /// </summary>
    internal sealed class TreeBuilderFactory
    {
        internal static readonly TreeBuilderFactory Instance = new TreeBuilderFactory();

        internal ITreeBuilder CreateInstance(IFileLimit fileLimit)
        {
            return fileLimit as ITreeBuilder;
        }
    }

    internal static class NodeUtilities
    {
        internal const string ATTRIBUTE_FILE_LIMIT_ROOT_NODE = "FileLimitRootNode";
    }
}
