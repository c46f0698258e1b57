using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;


using System.Windows.Forms.Design;
using System.Resources;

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
    /// Class represents a row in the tappet table of our cam editor.
    /// 
    /// A row either shows a tappet of a tappet track (master position,
    /// positive and negative pass action) or an "insert" line to add
    /// a tappet or a tappet track.
    /// </summary>
    /// <seealso cref="ITreeTableNode"/>
    internal class CAMTappetTableEntryNode : ITreeTableNode
    {
        #region methods

        /// <summary>
        /// Create a tappet table entry node that is capable to manage
        /// a cam tappet that will be displayed
        /// in our cam editor tappet table properly.
        /// </summary>
        /// <param name="editor">Instance of the GMCCAMEditor</param>
        /// <param name="ctt">The TappetTrack this Tappet belongs to</param>
        /// <param name="ct">The tappet managed by this node</param>
        /// <param name="model">The tree table cam table model the node is
        /// appended to (used to notify the surrounding tree table view about
        /// changes)</param>
        /// <param name="parent">The parent node in the underlying tree table,
        /// <c>null</c> if this node is a root node</param>
        public CAMTappetTableEntryNode(GMCAMEditor editor, ICAMTappetTrack ctt, ICAMTappet ct, 
            CAMTappetTableSelectModel model, CAMTappetTableEntryNode parent)
        {
            // define the Images/Strings to use in this view (static, exist all the time)
            if (iMAGE_INSERT == null)
            {
                // The images are static and shared by all nodes. They are created once, on the
                // first construction, guarded by iMAGE_INSERT alone.
                iMAGE_INSERT = Bitmap.FromHicon(Properties.Resources.Insert.Handle);
                iMAGE_DELETE = Bitmap.FromHicon(Properties.Resources.Delete1.Handle);
                iMAGE_EMPTY = new Bitmap(1, 1);
            }
            _editor = editor;
            // A root node points _root at itself. A child registers itself in its parent's list
            // before its own fields are set.
            if (parent == null) _root = this;
            else parent._children.Add(this);
            _ctt = ctt;
            _ct = ct;
            _model = model;
            _parent = parent;
        }

        #endregion methods

        #region properties

        /// <summary>
        /// Identifies the column that contains the first image.
        /// Used for double click
        /// </summary>
        /// <value>In this scenario the image is always
        /// in the first column, hence 0.</value>
        public static int COLUMN_IMAGE1
        {
            get { return COLUMN_IMAGE; }
        }

        /// <summary>
        /// Indicates if this node has children, 
        /// IL/CAM-TAPPET-TABLE view has no children at all.
        /// </summary>
        /// <value><c>True</c> if there are children,
        /// <c>false</c> else</value>
        public bool HasChildren
        {
            get
            {
                return ChildCount > 0;
            }
        }

        /// <summary>
        /// Indicates how many children this node has,
        /// IL/CAM-TAPPET-TABLE view has no children at all.
        /// </summary>
        /// <value>Always zero at the moment.</value>
        public int ChildCount
        {
            get
            {
                return _children.Count;
            }
        }

        /// <summary>
        /// Returns the parent node of this node,
        /// if it is a root node, <c>null</c> is returned.
        /// </summary>
        /// <value>The parent node of this node, <c>null</c>
        /// if it is a root node.</value>
        public ITreeTableNode Parent
        {
            get
            {
                return _parent;
            }
        }

        #endregion properties

        #region attributes


        private static Image                    iMAGE_INSERT = null;
        private static Image                    iMAGE_DELETE = null;
        private static Image                    iMAGE_EMPTY = null;
        /// <summary>
        /// These indices must match the order in which CAMTappetTableSelectModel adds its columns.
        /// </summary>
        private const int                       COLUMN_IMAGE = 0;
        private const int                       COLUMN_TRACKID = 1;
        private const int                       COLUMN_X = 2;
        private const int                       COLUMN_POSPASS = 3;
        private const int                       COLUMN_NEGPASS = 4;
        #endregion attributes

        private GMCAMEditor     _editor;
        private ICAMTappetTrack _ctt;         // TappetTrack the tappet belongs to
        private ICAMTappet      _ct;           // the tappet
        private CAMTappetTableSelectModel     _model;

        private CAMTappetTableEntryNode           _root;
        private CAMTappetTableEntryNode           _parent;
        private ArrayList       _children = new ArrayList();

        public void SetItemData(ICAMTappetTrack ctt, ICAMTappet ct)
        {
            _ctt = ctt;
            _ct = ct;
        }

        /// <summary>
        /// There are three kinds of row: a tappet (_ct set), the insert-tappet line of a track (_ct
        /// null, _ctt set), and the insert-track line (both null). A column a row kind does not
        /// show returns an empty string, for example the track ID of a tappet row.
        /// </summary>
        public object GetValue(int nColumnIndex)
        {
            // the language model we use to convert single segment values to a displayable string
            IConverterToIEC cti = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.Decimal);

            if (_ct != null)  // Tappet
            {
                switch (nColumnIndex)
                {
                    case COLUMN_IMAGE: return iMAGE_DELETE;
                    case COLUMN_X: return cti.GetReal(_ct.X, TypeClass.LReal);
                    // The action type is returned as int for the fixed-choice column, whose
                    // entries are None, On, Off, Inv.
                    case COLUMN_POSPASS: return (int) _ct.PositivePass.ActionType;
                    case COLUMN_NEGPASS: return (int) _ct.NegativePass.ActionType;
                }
            }
            else
            {
                // "Insert tappet" Line (only if opened)
                if (_ctt != null)
                {
                    if (nColumnIndex == COLUMN_IMAGE) return iMAGE_INSERT;
                    if (nColumnIndex == COLUMN_TRACKID) return _ctt.ID;
                }
                else
                {
                    // "Insert tappet track" line (only if no tappet track is present in the object)
                    if (nColumnIndex == COLUMN_IMAGE) return iMAGE_INSERT;
                }
            }
            return string.Empty;
        }

        public void SetValue(int nColumnIndex, object value)
        {
            // get the cam object we are edit
            // possible, that the user changed the context, e.g. set focus to another window
            // we have to check if we still work on a cam object
            ICAMObject2 cam = _editor.GetCAMObject(true) as ICAMObject2;
            if (cam == null) return;

            if (_ct == null)        // not editable fields
            {
                if (_ctt == null)       // first element 'insert tappet track'
                {
                    if (nColumnIndex == COLUMN_IMAGE)     // insert new tappet track (and a dummy tappet)
                    {
                        _editor.SaveCAMForUndo(cam);

                        // Takes the smallest unused ID from 1; for example, tracks 1 and 3 give 2.
                        // The track gets a tappet at master 0 right away, so it is not created
                        // empty.
                        int id = 1;
                        while (cam.GetTappetTrackByID(id) != null)
                            ++id;
                        cam.AppendTappetTrack(id);
                        cam.GetTappetTrackByID(id).InsertTappet(0);
                    }
                }
                else                    // 'Insert entry' in an opened track
                {
                    switch (nColumnIndex)
                    {
                        case COLUMN_IMAGE:
                            _editor.SaveCAMForUndo(cam);
                            cam.GetTappetTrackByID(_ctt.ID).InsertTappet(0);        // insert "near" master "0"
                            // _ctt is re-read by ID after each change, so the node holds the track
                            // as the object returns it now.
                            _ctt = cam.GetTappetTrackByID(_ctt.ID);
                            break;
                        case COLUMN_TRACKID:
                            // Clamped to 1..100, so 0 becomes 1 and 250 becomes 100. The rename
                            // happens only if no track has the new ID. Otherwise the input is
                            // dropped and no undo state is saved.
                            int iParsedID;
                            if (!int.TryParse(value.ToString(), out iParsedID))
                                break;
                            int iNewID = Math.Max(1, Math.Min(iParsedID, 100));
                            if (cam.GetTappetTrackByID(iNewID) == null)
                            {
                                _editor.SaveCAMForUndo(cam);
                                _ctt.ID = iNewID;
                            }
                            break;
                    }
                }
                // Raised for every edit of an insert line, even if nothing changed.
                _model.RaiseChanged(new TreeTableModelEventArgs(null, nColumnIndex, this));
            } // _ct == null
            else                   // Tappet exists
            {
                switch (nColumnIndex)
                {
                    case COLUMN_IMAGE:
                        _editor.SaveCAMForUndo(cam);
                        cam.DeleteObject(_ct);                                         // now erase the tappet
                        _ctt = cam.GetTappetTrackByID(_ctt.ID);
                        break;
                    case COLUMN_X:
                    
                        double dValue = 0;
                        try
                        {
                            IConverterFromIEC cfi = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
                            // Text without a dot is read as a whole number. Text with a dot goes
                            // through the IEC converter's GetReal.
                            if (value.ToString().IndexOf('.') == -1)
                            {
                                dValue = long.Parse(value.ToString());
                            }
                            else
                            {
                                Object dValueObject;
                                TypeClass typeclass;
                                cfi.GetReal(value.ToString(), out dValueObject, out typeclass);
                                dValue = (double)dValueObject;
                            }
                        }
                        catch
                        {
                            // In this case nColumnIndex is always COLUMN_X, so unparsable input
                            // always returns here, with no change event and no editor update.
                            if (nColumnIndex != COLUMN_IMAGE) return;
                        }

                        // Range Check
                        double dNewPosition = Math.Max(cam.Dimension.dMasterStart, Math.Min(dValue, cam.Dimension.dMasterEnd));
         
                        _editor.SaveCAMForUndo(cam);
                        // The edit is made on a clone and handed to ModifyTappet together with the
                        // old tappet. The node then follows the clone. Undo state is saved before
                        // any change.
                        ICAMTappet ctNew = (ICAMTappet)((ICloneable)_ct).Clone();
                        ctNew.X = dNewPosition;
                        cam.GetTappetTrackByID(_ctt.ID).ModifyTappet(_ct, ctNew);
                        _ctt = cam.GetTappetTrackByID(_ctt.ID);
                        _ct = ctNew;
                        break;
                    case COLUMN_POSPASS:
                        _editor.SaveCAMForUndo(cam);

                        ICAMTappet ctNewPos = (ICAMTappet)((ICloneable)_ct).Clone();
                        // value is unboxed straight to the enum, so it must be a boxed
                        // CAMTappetActionType or int; anything else throws InvalidCastException.
                        ctNewPos.PositivePass.ActionType = (CAMTappetActionType)value;

                        cam.GetTappetTrackByID(_ctt.ID).ModifyTappet(_ct, ctNewPos);
                        _ctt = cam.GetTappetTrackByID(_ctt.ID);
                        _ct = ctNewPos;
                        break;

                    case COLUMN_NEGPASS:
                        _editor.SaveCAMForUndo(cam);

                        ICAMTappet ctNewNeg = (ICAMTappet)((ICloneable)_ct).Clone();
                        ctNewNeg.NegativePass.ActionType = (CAMTappetActionType)value;

                        cam.GetTappetTrackByID(_ctt.ID).ModifyTappet(_ct, ctNewNeg);
                        _ctt = cam.GetTappetTrackByID(_ctt.ID);
                        _ct = ctNewNeg;
                        break;
                }
                _model.RaiseChanged(new TreeTableModelEventArgs(null, nColumnIndex, this));
            }

            // Reached after every edit except a missing CAM object and unparsable X input.
            _editor.UpdateTabWindows();  // update cam editor
        }

        public int GetIndex(ITreeTableNode node)
        {
            return _children.IndexOf(node);
        }

        public void SwapChildren(int nIndex1, int nIndex2)
        {
        }

        public ITreeTableNode GetChild(int nIndex)
        {
            // Indices past the end give null.
            if (nIndex < _children.Count) return (ITreeTableNode)_children[nIndex];
            else return null;
        }

        /// <summary>
        /// The insert-track line allows only the icon. The insert-tappet line allows the icon and
        /// the track ID. For a tappet row the second test makes every column except the track ID
        /// editable.
        /// </summary>
        public bool IsEditable(int nColumnIndex)
        {
            if (_ct == null)
            {
                if (_ctt == null)                               // "Insert TappetTrack" line; edit icon for InsertTappetTrack
                    return nColumnIndex == COLUMN_IMAGE;
                else if (nColumnIndex == COLUMN_IMAGE)          // "Insert TappetTrackEntry" ; edit icon for InsertTappetEntry
                    return !GetValue(COLUMN_IMAGE).Equals(iMAGE_EMPTY);
                else
                    return (nColumnIndex == COLUMN_TRACKID);
            }
            else
                return (_ct != null && (nColumnIndex == COLUMN_IMAGE || nColumnIndex != COLUMN_TRACKID));
        }
    }
}
