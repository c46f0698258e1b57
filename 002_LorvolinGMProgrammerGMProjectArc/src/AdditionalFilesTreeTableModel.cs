/*
 * Keeps a single-column, sorted list of additional file and folder paths. The nodes dictionary
 * maps each path to its row, so the same path string is never added twice. AddFiles and AddFolder
 * reuse an existing row or create one and re-sort the root. RemoveFiles drops rows from both the
 * tree and the dictionary, keeping the two in step.
 */
using System.Windows.Forms;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.ProjectArchive;
using _3S.ElreVia.Utilities;
using System.Collections.Generic;

namespace Lorvolin.GMProgrammer.GMProjectArchive
{
    internal class AdditionalFilesTreeTableModel : DefaultTreeTableModel
    {
        /// <summary>
        /// Maps each path to its row. It must match the root's children, because Files is read from
        /// these keys rather than from the tree.
        /// </summary>
        private LDictionary<string, ITreeTableNode> nodes = new LDictionary<string, ITreeTableNode>();

        internal AdditionalFilesTreeTableModel()
        {
            AddColumn(string.Empty, HorizontalAlignment.Left, LabelTreeTableViewRenderer.PathString, TextBoxTreeTableViewEditor.TextBox, false);
        }

        internal IEnumerable<string> Files 
        {
            get { return nodes.Keys; }  
        }

        /// <summary>
        /// Returns a row for each input path in input order, including rows that already existed,
        /// so a path repeated in the input yields the same row twice. The root is sorted once,
        /// after all rows are added.
        /// </summary>
        internal IEnumerable<ITreeTableNode> AddFiles(IEnumerable<string> files)
        {
            LList<ITreeTableNode> treeNodes = new LList<ITreeTableNode>();
            foreach (string stFile in files)
            {
                if (nodes.ContainsKey(stFile))
                {
                    treeNodes.Add(nodes[stFile]);
                }
                else
                {
                    AdditionalFileTreeTableNode node = new AdditionalFileTreeTableNode(stFile);
                    AddRootNode(node);
                    nodes[stFile] = node;
                    treeNodes.Add(node);
                }
            }
            Sort(Sentinel, true, AdditionalFileTreeTableNode.Comparer.Singleton);
            return treeNodes;
        }

        internal ITreeTableNode AddFolder(string folder)
        {
            if (nodes.ContainsKey(folder))
            {
                return nodes[folder];
            }
            else
            {
                AdditionalFileTreeTableNode node = new AdditionalFileTreeTableNode(folder);
                AddRootNode(node);
                nodes[folder] = node;
                Sort(Sentinel, true, AdditionalFileTreeTableNode.Comparer.Singleton);
                return node;
            }
        }

        /// <summary>
        /// Nodes of any other type are ignored. The dictionary entry is removed by the node's own
        /// path.
        /// </summary>
        internal void RemoveFiles(IEnumerable<ITreeTableNode> treeNodes)
        {
            foreach (ITreeTableNode treeNode in treeNodes)
            {
                if (treeNode is AdditionalFileTreeTableNode)
                {
                    RemoveRootNode(treeNode);
                    nodes.Remove(((AdditionalFileTreeTableNode)treeNode).File);
                }
            }
        }
    }
}
