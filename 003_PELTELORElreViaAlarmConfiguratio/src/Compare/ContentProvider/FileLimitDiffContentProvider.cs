/*
 * Supplies the compare subtree for one file limit as a snippet inside another provider's compare
 * view, and records the differences accepted in it. GetTree builds a root for the file limit taken
 * from the snippet context and lets a type-specific tree builder add its children. Accepted
 * changes collect in this provider's own modifications table, which Finish applies to the object
 * it is given.
 */
using System.Drawing;
using _3S.ElreVia.AlarmConfigurationEditors.Compare.Nodes;
using _3S.ElreVia.AlarmConfigurationEditors.Compare.TreeBuilder;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.RuntimeStorage;

namespace _3S.ElreVia.AlarmConfigurationEditors.Compare.ContentProvider
{
	[TypeGuid("{C4E325A6-D497-4B80-9E70-BBF0AB58B06B}")]
	internal sealed class FileLimitDiffContentProvider : IDiffGenericSnippetProvider
	{
		private IDiffGenericContentProviderBase _parent;
		private readonly IDiffGenericModificationsTable _modifications;

		public FileLimitDiffContentProvider()
		{
            _modifications = APEnvironment.CreateDiffModificationsTable();
		}

		private Icon GetIcon(string stIconName)
		{
			return APEnvironment.Engine.ResourceManager.GetIcon(GetType(), string.Format("PELTELOR.ElreVia.VisualElem.Resources.{0}.ico", stIconName));
		}

		#region Implementation of IDiffGenericSnippetProvider

		public IDiffGenericContentProviderBase Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		public IDiffGenericNode GetTree(IObject obj, IDiffGenericSnippetContext ctx)
		{
			// The context must be a file limit snippet context; any other context makes the cast
			// throw.
			IFileLimit fileLimit = ((IFileLimitDiffGenericSnippetContext) ctx).FileLimit;
			FileLimitRootDiffNode root = new FileLimitRootDiffNode(this, fileLimit);

			ITreeBuilder treeBuilder = TreeBuilderFactory.Instance.CreateInstance(fileLimit);
			// When the factory has no builder for this file limit, the root is returned without
			// children.
			if (null != treeBuilder) { treeBuilder.AddChildNodes(root, null, this); }

            return root;
        }

		public void Finish(IObject obj, bool commit)
		{
			if (!commit || !IsDirty()) return;
            _modifications.AssignModifications(obj);
		}

		public bool CanAcceptSingle(IDiffGenericNodePair selection)
		{
			if (selection.Left == null || selection.Right == null) { return false; }
			// Besides simple-value pairs, the pair of file limit root nodes can be accepted; it is
			// recognised by its attribute.
			if (selection.Left is IDiffGenericNodeWithAttribute &&
				((IDiffGenericNodeWithAttribute) selection.Left).HasAttribute(NodeUtilities.ATTRIBUTE_FILE_LIMIT_ROOT_NODE)) { return true; }

			return selection.Left is IDiffGenericNodeWithSimpleValue && selection.Right is IDiffGenericNodeWithSimpleValue;
		}

		public bool AcceptSingle(IDiffGenericNodePair selection)
		{
			if (selection.Left == null || selection.Right == null) { return false; }

			IDiffGenericContentProvider parent = _parent as IDiffGenericContentProvider;
			if (null != parent)
			{
				// When the selected left node sits under a node with replaceable children, a child
				// replacement is recorded for that parent from index 0 using the right parent, and
				// true is returned. Otherwise only the single value change is recorded and false
				// is returned.
				IDiffGenericNodePair parentOfLeft = parent.ParentViewer.GetParentNode(selection.Left);
				if (null != parentOfLeft && parentOfLeft.Left is IDiffGenericNodeWithReplacableChildren)
				{
					IDiffGenericNodeWithReplacableChildren nodeWithChildren = (IDiffGenericNodeWithReplacableChildren) parentOfLeft.Left;
					_modifications.AcceptChildReplacements(nodeWithChildren, 0, parentOfLeft.Right);
					return true;
				}
			}
			_modifications.AcceptValueModification(selection);

			return false;
		}

		public bool IsDirty()
		{
			return _modifications.IsDirty();
		}

		#endregion Implementation of IDiffGenericSnippetProvider
	}
}
