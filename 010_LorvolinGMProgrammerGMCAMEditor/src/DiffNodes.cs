using System;
using System.Collections.Generic;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.ProjectCompare;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// A line of the compare of two GM cams, with the lines below it.
    /// </summary>
    internal class CamDiffNode : IDiffGenericNode
    {
        public CamDiffNode(string stText)
        {
            Text = stText;
        }

        public string Text { get; }

        public IList<IDiffGenericNode> Children { get; } = new List<IDiffGenericNode>();

        /// <summary>
        /// The tappet track ID of a track's node, or -1.
        /// </summary>
        public int TappetTrackID { get; set; } = -1;
    }

    /// <summary>
    /// A tappet of a compared tappet track; it holds its own copy of the tappet.
    /// </summary>
    internal class DiffNodeTappet : CamDiffNode, IDiffGenericListMemberNode
    {
        public DiffNodeTappet(ICAMTappet tappet, string stText) : base(stText)
        {
            Tappet = (ICAMTappet)tappet.Clone();
        }

        public ICAMTappet Tappet { get; }
    }

    /// <summary>
    /// A rotary-knife profile of a compared cam: its name and values as a Tuple.
    /// </summary>
    internal class DiffNodeProfile : CamDiffNode, IDiffGenericListMemberNode
    {
        public DiffNodeProfile(string stName, List<double> values) : base(stName + ": " + string.Join(", ", values))
        {
            Value = Tuple.Create(stName, new List<double>(values));
        }

        public object Value { get; }
    }
}
