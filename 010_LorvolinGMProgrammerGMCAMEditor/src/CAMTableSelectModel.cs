/*
 * Builds and maintains the rows of a cam segment table view. The constructor fixes the column
 * layout. Callers then fill rows one index at a time through SetCAMPointSegmentData, which appends
 * a new CAMTableEntryNode or updates the existing root at that index, and trim leftover rows with
 * RemoveSuperfluentNodes. Both row methods wrap their model changes in BeginUpdate/EndUpdate on
 * the stored view inside try/finally, so the view leaves update mode even when a model call
 * throws.
 */
using System.Windows.Forms;
using _3S.ElreVia;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Controls.Controls;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;


namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// Tree table model to handle the [cam line]-table of our cam editor.
    /// </summary>
    /// <seealso cref="AbstractTreeTableModel"/>
    internal class CAMTableSelectModel : AbstractTreeTableModel
    {
        #region methods

        /// <summary>
        /// Create the tree table model that handles the table of our cam editor and
        /// setup the mandatory columns.
        /// </summary>
        /// <param name="view">The view this tree table model will work on.</param>
        /// <param name="editor">Instance of the GMCCAMEditor</param>
        public CAMTableSelectModel(TreeTableView view, GMCAMEditor editor) : base()
        {
            // The editor is kept for the row nodes created in SetCAMPointSegmentData, and the view
            // for BeginUpdate/EndUpdate.
            _editor = editor;
            _view = view;

            UnderlyingModel.AddColumn("No.", HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, false);

            // The segment type column shows and edits a fixed choice list from the segment manager
            // of the editor's cam object, fetched once for the renderer and once for the editor.
            this.UnderlyingModel.AddColumn(Properties.Resources.SegmentType, HorizontalAlignment.Center,
                new FixedChoiceTreeTableViewRenderer(editor.GetCAMObject(false).CAMSegmentManager.SegmentTypes),
                new ExFixedChoiceTreeTableViewEditor(editor.GetCAMObject(false).CAMSegmentManager.SegmentTypes), true);

            this.UnderlyingModel.AddColumn("X end", HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, true);
            this.UnderlyingModel.AddColumn("Y end", HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, true);
            this.UnderlyingModel.AddColumn("V start", HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, true);
            this.UnderlyingModel.AddColumn("V end", HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, true);
            this.UnderlyingModel.AddColumn("A start", HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, true);
            this.UnderlyingModel.AddColumn("A end", HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, true);
            this.UnderlyingModel.AddColumn("J start", HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, true);
            this.UnderlyingModel.AddColumn("J end", HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, true);
            this.UnderlyingModel.AddColumn(Properties.Resources.Table_MinPos, HorizontalAlignment.Right,
                 LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, false);
            this.UnderlyingModel.AddColumn(Properties.Resources.Table_MaxPos, HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, false);
            this.UnderlyingModel.AddColumn(Properties.Resources.Table_MaxAbsVel, HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, false);
            this.UnderlyingModel.AddColumn(Properties.Resources.Table_MaxAbsAcc, HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalStringWithReadOnly, TextBoxTreeTableViewEditor.TextBox, false);
        }

        #endregion methods

        #region properties

        /// <summary>
        /// The managed tree table view
        /// </summary>
        /// <value>Table view.</value>
        public TreeTableView View
        {
            get { return _view; }
        }

        #endregion properties


        #region attributes

        /// <summary>
        /// Set in the constructor, used around every row change and returned by View.
        /// </summary>
        private TreeTableView                   _view = null;
        /// <summary>
        /// Handed to every CAMTableEntryNode this model creates.
        /// </summary>
        private GMCAMEditor                     _editor = null;
        #endregion attributes


        /// <summary>
        /// Removes root rows from the end until exactly i + 1 remain, so i is the index of the last
        /// row kept. Example: with 5 rows and i = 2, rows 4 and 3 are removed and rows 0 to 2 stay.
        /// If i is at least the last index, nothing is removed; i = -1 removes every row.
        /// </summary>
        public void RemoveSuperfluentNodes(int i)
        {
            try
            {
                _view.BeginUpdate();
                while (i < UnderlyingModel.Sentinel.ChildCount - 1)
                    UnderlyingModel.RemoveRootNode(UnderlyingModel.Sentinel.ChildCount - 1);
            }
            finally
            {
                _view.EndUpdate();
            }
        }

        /// <summary>
        /// Fills table row i from a segment and a point and returns that row's node. When i is
        /// beyond the last existing index a new node is created; otherwise the node already at
        /// index i is reused. Returns null when a new row is needed but cp is not an IGMCAMPoint
        /// and cs is not an IGMCAMSegment.
        /// </summary>
        public CAMTableEntryNode SetCAMPointSegmentData(int i, ICAMSegment cs, ICAMPoint cp)
        {
            // update treetablemodel model
            CAMTableEntryNode cten = null;
            try
            {
                _view.BeginUpdate();
                // Example: with 3 rows, i = 3 gives 2 < 3 and creates a node; i = 2 reuses the
                // third row.
                if (UnderlyingModel.Sentinel.ChildCount - 1 < i)
                {
                    IGMCAMPoint GMCAMPoint = cp as IGMCAMPoint;
                    // A point-backed row also gets cs cast to IGMCAMSegment, which is null when cs
                    // is of another type.
                    if (GMCAMPoint != null)
                    {
                        cten = new CAMTableEntryNode(i, _editor, cs as IGMCAMSegment, GMCAMPoint, this, null);
                        UnderlyingModel.AddRootNode(cten);
                    }
                    else
                    {
                        // Without a GM point, the row is built from the segment alone, and only
                        // when cs is an IGMCAMSegment.
                        IGMCAMSegment GMCAMSegment = cs as IGMCAMSegment;
                        if(GMCAMSegment != null)
                        {
                            cten = new CAMTableEntryNode(i, _editor, GMCAMSegment, null, this, null);
                            UnderlyingModel.AddRootNode(cten);
                        }
                    }
                }
                else
                {
                    // The cast expects every root of this model to be a CAMTableEntryNode, as
                    // nodes added here are.
                    cten = (CAMTableEntryNode)UnderlyingModel.Sentinel.GetChild(i);
                    IGMCAMPoint GMCAMPoint = cp as IGMCAMPoint;
                    if (GMCAMPoint != null)
                    {
                        cten.ItemData = cs;
                        cten.ItemData = cp;
                    }
                    else
                    {
                        IGMCAMSegment GMCAMSegment = cs as IGMCAMSegment;
                        if (GMCAMSegment != null)
                        {
                            cten.ItemData = cs;
                        }
                    }
                    // Changed is raised for the reused row even when neither cast matched and its
                    // data was left untouched.
                    RaiseChanged(new TreeTableModelEventArgs(null, i, cten));
                }
            }
            finally
            {
                _view.EndUpdate();
            }
            // Null only on the append path.
            return cten;
        }
    }
}
