using System;
using System.Collections.Generic;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// The two versions of a cam as compare trees: under the cam's node its area, a node per
	/// segment with its type and end points, and one per tappet with its track and actions. The
	/// comparison only shows them; no change is taken over from one side to the other.
	/// </summary>
	public class CamDiffContentProvider : IDiffGenericContentProvider
	{
		private readonly int _nLeftProjectHandle, _nRightProjectHandle;
		private readonly Guid _leftObjectGuid, _rightObjectGuid;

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
			return GetTree(_nLeftProjectHandle, _leftObjectGuid);
		}

		public IDiffGenericNode GetRightTree()
		{
			return GetTree(_nRightProjectHandle, _rightObjectGuid);
		}

		public bool CanAcceptSingle(IDiffGenericNodePair selection)
		{
			return false;
		}

		public bool AcceptSingle(IDiffGenericNodePair selection)
		{
			return CanAcceptSingle(selection);
		}

		public bool IsDirty()
		{
			return false;
		}

		/// <summary>
		/// Nothing was taken over, so nothing is written back; the viewer is let go.
		/// </summary>
		public void Finish(bool commit)
		{
			ParentViewer = null;
		}

		private static IDiffGenericNode GetTree(int nProjectHandle, Guid objectGuid)
		{
			var cam = (ICAMObject)APEnvironment.ObjectMgr.GetObjectToRead(nProjectHandle, objectGuid).Object;
			IConverterToIEC conv = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.Decimal);
			Func<double, string> real = d => conv.GetReal(d, TypeClass.LReal);
			var root = new CamDiffNode(cam.Name);
			root.Children.Add(new CamDiffNode(string.Format("Master {0} .. {1}, slave {2} .. {3}",
				real(cam.Dimension.dMasterStart), real(cam.Dimension.dMasterEnd), real(cam.Dimension.dSlaveStart), real(cam.Dimension.dSlaveEnd))));
			for (int i = 0; i < cam.NumberOfSegments; i++)
			{
				ICAMSegment segment = cam.GetSegment(i);
				root.Children.Add(new CamDiffNode(string.Format("{0} ({1}, {2}, {3}, {4}) .. ({5}, {6}, {7}, {8})", segment.SegmentType,
					real(segment.StartPoint.X), real(segment.StartPoint.Y), real(segment.StartPoint.V), real(segment.StartPoint.A),
					real(segment.EndPoint.X), real(segment.EndPoint.Y), real(segment.EndPoint.V), real(segment.EndPoint.A))));
			}
			var cam2 = cam as ICAMObject2;
			for (int i = 0; cam2 != null && i < cam2.NumberOfTappetTracks; i++)
			{
				ICAMTappetTrack track = cam2.GetTappetTrack(i);
				for (int j = 0; j < track.NumberOfTappets; j++)
				{
					ICAMTappet tappet = track.GetTappet(j);
					root.Children.Add(new CamDiffNode(string.Format("Tappet {0}: {1} {2}/{3}", track.ID, real(tappet.X), tappet.PositivePass.ActionType, tappet.NegativePass.ActionType)));
				}
			}
			return root;
		}

		private class CamDiffNode : IDiffGenericNode
		{
			public CamDiffNode(string stText)
			{
				Text = stText;
			}

			public string Text { get; }

			public IList<IDiffGenericNode> Children { get; } = new List<IDiffGenericNode>();
		}
	}
}
