/*
 * Applies the result of a list diff or merge to a cam object's profile data. Original members are
 * unwrapped from DiffNodeProfile nodes, and the merged list is written back by clearing and
 * re-adding each name and value list.
 */
using System.Collections.Generic;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.CAMObject;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    public class CamProfileListAdapter : IDiffGenericListModificationAdapter
    {
        private readonly ICAMObject3 co;

        public CamProfileListAdapter(ICAMObject3 co)
        {
            this.co = co;
        }

        public object MapOriginalListMemberToContent(IDiffGenericListMemberNode listMember)
        {
            // Every member must be a DiffNodeProfile, or the cast throws.
            return ((DiffNodeProfile) listMember).Value;
        }

        public void AssignListContent(IEnumerable<IDiffGenericListModificationAssignmentBase> resultingList)
        {
			// Only GMCAM objects carry profile data; for other cam objects the result is ignored.
			var cam2 = co as IGMCAMObject;
			if (cam2 == null)
			{
				return;
			}
			// Cleared first, so the data matches the resulting list exactly.
			cam2.Profiledatas.Clear();
            foreach (var item in resultingList)
            {
                var li1 = item as IDiffGenericListModificationAssignmentValue;
                var li2 = item as IDiffGenericListModificationAssignmentListMember;
                if (li1 != null)
                {
                    // A new value or a kept member must hold a name and point-list tuple; anything
                    // else is skipped.
                    var t = li1.Value as System.Tuple<string, List<double>>;
                    if (t != null)
						cam2.Profiledatas.Add(t.Item1, t.Item2);
                }
                else if (li2 != null)
                {
                    var t = ((DiffNodeProfile)li2.ListMember).Value as System.Tuple<string, List<double>>;
                    if (t != null)
						cam2.Profiledatas.Add(t.Item1, t.Item2);
                }
            }
        }
    }
}
