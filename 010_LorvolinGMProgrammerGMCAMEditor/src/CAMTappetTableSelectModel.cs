using System.Windows.Forms;
using _3S.ElreVia;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Controls.Controls;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// Tree table model to handle the [tappet entry]-table of our cam editor.
    /// </summary>
    /// <seealso cref="AbstractTreeTableModel"/>
    internal class CAMTappetTableSelectModel : AbstractTreeTableModel
    {
        #region methods

        /// <summary>
        /// Create the tree table model that handles the table of our cam editor and
        /// setup the mandatory columns.
        /// </summary>
        /// <param name="view">The view this tree table model will work on.</param>
        /// <param name="editor">Instance of the GMCAMEditor</param>
        public CAMTappetTableSelectModel(TreeTableView view, GMCAMEditor editor)
            : base()
        {
            _editor = editor;
            _view = view;

            // provide the tappet table columns
            UnderlyingModel.AddColumn(string.Empty, HorizontalAlignment.Right,
                new IconTreeTableViewRenderer(),
                IconClickTreeTableViewEditor.Icon, true);
            // Together with the icon column above, the order here sets the COLUMN_* indices in
            // CAMTappetTableEntryNode: 0 icon, 1 track ID, 2 X, 3 positive pass, 4 negative pass.
            UnderlyingModel.AddColumn(Properties.Resources.Tappet_TrackID, HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalString, TextBoxTreeTableViewEditor.TextBox, true);
            UnderlyingModel.AddColumn("X", HorizontalAlignment.Right,
                LabelTreeTableViewRenderer.NormalString,
              TextBoxTreeTableViewEditor.TextBox, true);
            // The same list feeds the renderer and the editor of both pass columns. Rows give the
            // action as int for these columns.
            string[] strActions = new string[] { Properties.Resources.TappetAction_None,
                Properties.Resources.TappetAction_On, Properties.Resources.TappetAction_Off,
                Properties.Resources.TappetAction_Inv};
            this.UnderlyingModel.AddColumn(Properties.Resources.Tappet_PositivePass, HorizontalAlignment.Center,
                new FixedChoiceTreeTableViewRenderer(strActions), new FixedChoiceTreeTableViewEditor(strActions), true);
            this.UnderlyingModel.AddColumn(Properties.Resources.Tappet_NegativePass, HorizontalAlignment.Center,
                new FixedChoiceTreeTableViewRenderer(strActions), new FixedChoiceTreeTableViewEditor(strActions), true);
        }

        /// <summary>
        /// Insert a cam tappetentry into the underlying model.
        /// 
        /// Inserts a tappetentry appended with the specified logical index
        /// in the underlying model. Handles the notification of the view
        /// about changes automatically.
        /// </summary>
        /// <param name="i">The logical index the tappetentry will be displayed
        /// at.</param>
        /// <param name="ctt">The tappettrack the tappetentry is part of</param>
        /// <param name="ct">The tappetentry to support in the table model</param>
        /// <returns>The new tree node that supports the tappetentry</returns>
        public CAMTappetTableEntryNode SetCAMTappetSegmentData(int i, ICAMTappetTrack ctt, ICAMTappet ct)
        {
            // A row past the end is appended at the end, not at position i, so rows are expected
            // in ascending order without gaps. No parent is passed, so every row is a root node.
            CAMTappetTableEntryNode cten = null;
            try
            {
                // EndUpdate sits in finally so the view does not stay suspended if an insert or
                // update throws.
                _view.BeginUpdate();
                if (UnderlyingModel.Sentinel.ChildCount - 1 < i)
                {
                    cten = (ct != null) ? new CAMTappetTableEntryNode(_editor, ctt, ct, this, null) :
                        new CAMTappetTableEntryNode(_editor, ctt, null, this, null);
                    UnderlyingModel.AddRootNode(cten);
                }
                else
                {
                    cten = (CAMTappetTableEntryNode)UnderlyingModel.Sentinel.GetChild(i);
                    // A reused row takes on the new track and tappet; a null tappet turns it into
                    // an insert line.
                    if (ct != null) cten.SetItemData(ctt, ct);
                    else cten.SetItemData(ctt, null);
                    RaiseChanged(new TreeTableModelEventArgs(null, i, cten));
                }
            }
            finally
            {
                _view.EndUpdate();
            }
            return cten;
        }

        /// <summary>
        /// Removing everything in the table beginning with the specified line index
        /// </summary>
        /// <param name="i">Line index to begin the deletion</param>
        public void RemoveSuperfluentLines(int i)
        {
            try
            {
                _view.BeginUpdate();
                // Always removes index i, so rows 0..i-1 remain; for example, 10 rows and i = 4
                // leaves 4. The cam line model's RemoveSuperfluentNodes keeps i + 1 rows instead.
                while (i < UnderlyingModel.Sentinel.ChildCount)
                    UnderlyingModel.RemoveRootNode(i);
            }
            finally
            {
                _view.EndUpdate();
            }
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

        private TreeTableView                   _view = null;
        private GMCAMEditor                     _editor = null;
        #endregion attributes

    }
}
