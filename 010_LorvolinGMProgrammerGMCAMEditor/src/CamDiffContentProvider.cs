/*
 * Builds two display trees of the same shape, one for each cam of a compare, and lets a tappet
 * track or the profile list be taken from the right cam into the left one. Both trees are read
 * fresh from the object manager, except that the left one comes from the held modifiable object
 * once a take-over has fetched it. The first AcceptSingle fetches the left cam to modify and keeps
 * a snapshot of its data; later calls keep writing into that same object. Finish then either keeps
 * the changes or puts the snapshot back, and in both cases stores the object and releases it,
 * which ends the dirty state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// The two GM cams of a compare as trees: the area, the segments, each tappet track with its
    /// tappets and the rotary-knife profiles. Taking over a tappet track or the profiles from the
    /// right cam writes them into the left one through the list adapters; Finish keeps or drops
    /// what was taken over.
    /// </summary>
    public class CamDiffContentProvider : IDiffGenericContentProvider
    {
        private readonly int _nLeftProjectHandle, _nRightProjectHandle;
        private readonly Guid _leftObjectGuid, _rightObjectGuid;
        /// <summary>
        /// Non-null from the first successful AcceptSingle until Finish; while set, it is the
        /// source of the left tree.
        /// </summary>
        private IMetaObject _leftToModify;
        /// <summary>
        /// Left cam data as it was before the first take-over, so a Finish without commit undoes
        /// every take-over at once.
        /// </summary>
        private ICAMDataContent _leftOriginal;

        public CamDiffContentProvider(int nLeftProjectHandle, Guid leftObjectGuid, int nRightProjectHandle, Guid rightObjectGuid)
        {
            _nLeftProjectHandle = nLeftProjectHandle;
            _leftObjectGuid = leftObjectGuid;
            _nRightProjectHandle = nRightProjectHandle;
            _rightObjectGuid = rightObjectGuid;
        }

        public IDiffGenericViewer ParentViewer { get; set; }

        public IDiffGenericNode GetLeftTree()
        {
            // Reading from the held modifiable object lets the left tree show what has already
            // been taken over.
            return BuildTree((ICAMObject3)(_leftToModify ?? APEnvironment.ObjectMgr.GetObjectToRead(_nLeftProjectHandle, _leftObjectGuid)).Object);
        }

        public IDiffGenericNode GetRightTree()
        {
            return BuildTree((ICAMObject3)APEnvironment.ObjectMgr.GetObjectToRead(_nRightProjectHandle, _rightObjectGuid).Object);
        }

        private static IDiffGenericNode BuildTree(ICAMObject3 cam)
        {
            // Every real is written as an LReal in decimal form, so equal values on both sides
            // give equal text.
            IConverterToIEC conv = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.Decimal);
            Func<double, string> real = d => conv.GetReal(d, TypeClass.LReal);
            var root = new CamDiffNode(cam.Name);
            root.Children.Add(new CamDiffNode(string.Format("{0} {1} .. {2}", Resources.Graph_MasterPos, real(cam.Dimension.dMasterStart), real(cam.Dimension.dMasterEnd))));
            var segments = new CamDiffNode(Resources.SegmentType);
            for (int i = 0; i < cam.NumberOfSegments; i++)
            {
                ICAMSegment s = cam.GetSegment(i);
                segments.Children.Add(new CamDiffNode(string.Format("{0} ({1}, {2}) .. ({3}, {4})", s.SegmentType,
                    real(s.StartPoint.X), real(s.StartPoint.Y), real(s.EndPoint.X), real(s.EndPoint.Y))));
            }
            root.Children.Add(segments);
            for (int i = 0; i < cam.NumberOfTappetTracks; i++)
            {
                ICAMTappetTrack track = cam.GetTappetTrack(i);
                // Only track nodes get a TappetTrackID other than -1, and ListOf relies on that to
                // find them.
                var trackNode = new CamDiffNode(Resources.Tappet_TrackID + " " + track.ID) { TappetTrackID = track.ID };
                for (int j = 0; j < track.NumberOfTappets; j++)
                {
                    ICAMTappet t = track.GetTappet(j);
                    trackNode.Children.Add(new DiffNodeTappet(t, string.Format("{0}: {1} / {2}", real(t.X), t.PositivePass.ActionType, t.NegativePass.ActionType)));
                }
                root.Children.Add(trackNode);
            }
            var profiles = new CamDiffNode(Resources.TabProfiles);
            IGMCAMObject gmCam = cam as IGMCAMObject;
            // A cam that is not a GM cam still gets a profiles node, with no children.
            foreach (KeyValuePair<string, List<double>> profile in gmCam?.Profiledatas ?? new Dictionary<string, List<double>>())
                profiles.Children.Add(new DiffNodeProfile(profile.Key, profile.Value));
            root.Children.Add(profiles);
            return root;
        }

        /// <summary>
        /// The right side's tappet track or profiles list that a node is, or lies in.
        /// </summary>
        private CamDiffNode ListOf(IDiffGenericNode node)
        {
            // A tappet or profile row stands for its whole list, so the right node of its parent
            // pair is used instead. Without a ParentViewer this gives null, and nothing can be
            // taken over.
            if (node is IDiffGenericListMemberNode)
                node = ParentViewer?.GetParentNode(node)?.Right;
            var list = node as CamDiffNode;
            // The profiles node is recognised by its text alone, since it has no track ID.
            return list != null && (list.TappetTrackID != -1 || list.Text == Resources.TabProfiles) ? list : null;
        }

        public bool CanAcceptSingle(IDiffGenericNodePair selection)
        {
            return selection?.Right != null && ListOf(selection.Right) != null;
        }

        /// <summary>
        /// Takes a tappet track (with its tappets) or the profiles of the right cam into the left
        /// cam, in place of what it held there.
        /// </summary>
        public bool AcceptSingle(IDiffGenericNodePair selection)
        {
            CamDiffNode list = CanAcceptSingle(selection) ? ListOf(selection.Right) : null;
            if (list == null)
                return false;
            // The snapshot is taken only once, so it stays the state before the first take-over,
            // however many follow.
            if (_leftToModify == null)
            {
                _leftToModify = APEnvironment.ObjectMgr.GetObjectToModify(_nLeftProjectHandle, _leftObjectGuid);
                _leftOriginal = ((ICAMObject)_leftToModify.Object).GetCAMDataContent();
            }
            var left = (ICAMObject3)_leftToModify.Object;
            IDiffGenericListModificationAdapter adapter;
            if (list.TappetTrackID != -1)
            {
                // A track missing from the left cam is first added under the right track's ID, so
                // the adapter has a track to fill.
                if (left.GetTappetTrackByID(list.TappetTrackID) == null)
                    left.AppendTappetTrack(list.TappetTrackID);
                adapter = new CamTappetListAdapter(left, list.TappetTrackID);
            }
            else
                adapter = new CamProfileListAdapter(left);
            // The adapter maps each right-side member to its content, a tappet copy or a
            // name/values tuple. The left list is then replaced by these values, in the right
            // list's order.
            adapter.AssignListContent(list.Children.Cast<IDiffGenericListMemberNode>()
                .Select(m => (IDiffGenericListModificationAssignmentBase)new ValueAssignment(adapter.MapOriginalListMemberToContent(m))).ToList());
            return true;
        }

        public bool IsDirty()
        {
            return _leftToModify != null;
        }

        /// <summary>
        /// Stores what was taken over into the left cam when commit is set, and restores the left
        /// cam otherwise.
        /// </summary>
        public void Finish(bool commit)
        {
            if (_leftToModify == null)
                return;
            // Without commit, the snapshot is restored before storing, so the left cam is saved
            // unchanged.
            if (!commit)
                ((ICAMObject)_leftToModify.Object).SetCAMDataContent(_leftOriginal);
            APEnvironment.ObjectMgr.SetObject(_leftToModify, true, null);
            // Clearing the field makes IsDirty false and lets the next AcceptSingle take a new
            // snapshot.
            _leftToModify = null;
        }

        /// <summary>
        /// Carries one member's content to AssignListContent as a plain value.
        /// </summary>
        private class ValueAssignment : IDiffGenericListModificationAssignmentValue
        {
            public ValueAssignment(object value)
            {
                Value = value;
            }

            public object Value { get; }
        }
    }
}
