/*
 * Lets a generic list diff write its merged result into one tappet track of a cam object. List
 * members are DiffNodeTappet entries mapped to their tappets, and AssignListContent rebuilds the
 * track whose ID was fixed at construction.
 */
using System.Collections.Generic;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.ProjectCompare;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    internal class CamTappetListAdapter : IDiffGenericListModificationAdapter
    {
        private readonly int tappetTrackID;
        private readonly ICAMObject3 co;

        public CamTappetListAdapter(ICAMObject3 co, int tappetTrackID)
        {
            this.co = co;
            this.tappetTrackID = tappetTrackID;
        }

        /// <summary>
        /// Copies the source tappets in source order. Each is inserted at its master position X,
        /// then the destination tappet at the same index k is overwritten with the source tappet's
        /// data.
        /// </summary>
        public static void CopyTappets(ICAMTappetTrack ttDst, ICAMTappetTrack ttSrc)
        {
            for (int j = ttSrc.NumberOfTappets, k = 0; k < j; k++)
            {
                var tap = ttSrc.GetTappet(k);
                ttDst.InsertTappet(tap.X);
                ttDst.ModifyTappet(k, tap);
            }
        }

        public object MapOriginalListMemberToContent(IDiffGenericListMemberNode listMember)
        {
            return ((DiffNodeTappet) listMember).Tappet;
        }

        public void AssignListContent(IEnumerable<IDiffGenericListModificationAssignmentBase> resultingList)
        {
            // clear the result list and insert this listAssignments
            ICAMTappetTrack t = co.GetTappetTrackByID(this.tappetTrackID);
            // The track is looked up by ID on each call and emptied by deleting index 0 until no
            // tappet is left.
            while (t.NumberOfTappets != 0)
                t.DeleteTappet(0);

            int i = 0;

            // Entries that are neither a value nor a list member are skipped without advancing i,
            // so i always equals the number of tappets written.
            foreach (var vardecl in resultingList)
            {
                var vd = vardecl as IDiffGenericListModificationAssignmentValue;
                var ld = vardecl as IDiffGenericListModificationAssignmentListMember;

                ICAMTappet tp;
                if (vd != null) // value
                {
                    tp = (ICAMTappet) vd.Value;
                }
                else if (ld != null) // from inserted
                {
                    tp = ((DiffNodeTappet) ld.ListMember).Tappet;
                }
                else
                    continue;

                t.InsertTappet(tp.X);

                t.ModifyTappet(i, tp);
                i++;
            }
        }

        private static void InsertPoint(ICAMObject3 insertPoint_CO, ICAMPoint p)
        {
            insertPoint_CO.InsertPoint(p.X, p.Y, p.V, p.A, p.J);
        }
    }
}
