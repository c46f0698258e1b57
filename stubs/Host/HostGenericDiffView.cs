// Stand-in for the host IDE platform: the generic compare view; the IDE's compare editor is not rebuilt, so
// it only reads the two trees of its content provider and pairs their nodes by their place in the trees.
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{4ab31b8f-5888-43b3-ae11-04940adfb1aa}")]
    public class HostGenericDiffView : IDiffGenericEmbeddedViewer
    {
        public IDiffGenericNode LeftTree { get; private set; }

        public IDiffGenericNode RightTree { get; private set; }

        public string LeftLabel { get; private set; }

        public string RightLabel { get; private set; }

        public void Initialize(IDiffGenericContentProvider provider, bool bIgnoreWhitespace, bool bIgnoreComments, bool bIgnoreProperties, string stLeftLabel, string stRightLabel)
        {
            provider.ParentViewer = this;
            LeftLabel = stLeftLabel;
            RightLabel = stRightLabel;
            LeftTree = provider.GetLeftTree();
            RightTree = provider.GetRightTree();
        }

        public IDiffGenericNodePair GetParentNode(IDiffGenericNode node)
        {
            List<int> path = PathTo(LeftTree, node) ?? PathTo(RightTree, node);
            if (path == null || path.Count == 0)
            {
                return null;
            }
            path.RemoveAt(path.Count - 1);
            return new Pair(NodeAt(LeftTree, path), NodeAt(RightTree, path));
        }

        private static List<int> PathTo(IDiffGenericNode root, IDiffGenericNode node)
        {
            if (root == null)
            {
                return null;
            }
            if (root == node)
            {
                return new List<int>();
            }
            for (int i = 0; i < root.Children.Count; i++)
            {
                List<int> path = PathTo(root.Children[i], node);
                if (path != null)
                {
                    path.Insert(0, i);
                    return path;
                }
            }
            return null;
        }

        private static IDiffGenericNode NodeAt(IDiffGenericNode root, List<int> path)
        {
            foreach (int i in path)
            {
                if (root == null || i >= root.Children.Count)
                {
                    return null;
                }
                root = root.Children[i];
            }
            return root;
        }

        private class Pair : IDiffGenericNodePair
        {
            public Pair(IDiffGenericNode left, IDiffGenericNode right)
            {
                Left = left;
                Right = right;
            }

            public IDiffGenericNode Left { get; }

            public IDiffGenericNode Right { get; }
        }
    }
}
