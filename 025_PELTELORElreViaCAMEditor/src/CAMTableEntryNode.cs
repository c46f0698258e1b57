using System;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Controls.Rendering;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// One row of the cam table: a point of the cam (columns X, Y, V, A, J) and the type of the
	/// segment that starts there (column SEGMENT; empty on the last point). A value the point's
	/// segments determine is shown but is not an input field.
	/// </summary>
	public class CAMTableEntryNode : ITreeModelNode
	{
		public const int SEGMENT = 5;
		public static readonly string[] COLUMNS = { "X", "Y", "V", "A", "J" };

		private readonly CAMEditor _editor;
		private readonly int _index;

		public CAMTableEntryNode(CAMEditor editor, int index)
		{
			_editor = editor;
			_index = index;
		}

		private ICAMObject Cam
		{
			get { return _editor.GetCAMObject(false); }
		}

		public ICAMPoint Point
		{
			get { return Cam.GetPoint(_index); }
		}

		public object GetValue(int nColumnIndex)
		{
			if (nColumnIndex == SEGMENT)
				return _index < Cam.NumberOfSegments ? Cam.GetSegment(_index).SegmentType : string.Empty;
			IConverterToIEC conv = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.Decimal);
			ICAMPoint point = Point;
			double[] values = { point.X, point.Y, point.V, point.A, point.J };
			return conv.GetReal(values[nColumnIndex], TypeClass.LReal);
		}

		/// <summary>
		/// Takes the new value into the cam as one undoable edit. A value that is no number, or
		/// that the cam does not take, leaves the cam as it was.
		/// </summary>
		public void SetValue(int nColumnIndex, object value)
		{
			if (!IsEditable(nColumnIndex) || Equals(GetValue(nColumnIndex), value))
				return;
			ICAMObject cam = _editor.GetCAMObject(true);
			if (nColumnIndex == SEGMENT)
			{
				ICAMSegment segment = cam.GetSegment(_index);
				// Taken first: the new segment corrects the border points it is given, the cam's own.
				ICAMDataContent before = cam.GetCAMDataContent();
				ICAMSegment newSegment = cam.CAMSegmentManager.CreateSegment((string)value, segment.StartPoint, segment.EndPoint);
				if (newSegment == null)
					return;
				_editor.SaveCAMDataForUndo(before);
				cam.ModifySegment(_index, newSegment);
			}
			else
			{
				double dValue;
				if (!Helpers.IECStringToDouble(Convert.ToString(value), out dValue))
					return;
				ICAMPoint point = (ICAMPoint)cam.GetPoint(_index).Clone();
				switch (nColumnIndex)
				{
					case 0: point.X = dValue; break;
					case 1: point.Y = dValue; break;
					case 2: point.V = dValue; break;
					case 3: point.A = dValue; break;
					default: point.J = dValue; break;
				}
				_editor.SaveCAMForUndo(cam);
				cam.ModifyPoint(_index, point);
			}
			_editor.UpdateTabWindows();
		}

		public bool IsEditable(int nColumnIndex)
		{
			return IsInputField(nColumnIndex);
		}

		public bool IsInputField(int nColumnIndex)
		{
			if (nColumnIndex == SEGMENT)
				return _index < Cam.NumberOfSegments;
			ICAMPoint2 point = Point as ICAMPoint2;
			if (point == null)
				return true;
			bool[] editable = { point.IsXEditable, point.IsYEditable, point.IsVEditable, point.IsAEditable, point.IsJEditable };
			return editable[nColumnIndex];
		}

		public int ChildCount
		{
			get { return 0; }
		}

		public ITreeTableNode GetChild(int nIndex)
		{
			throw new ArgumentOutOfRangeException("nIndex", "A cam table row has no children.");
		}

		public int GetIndex(ITreeTableNode node)
		{
			return -1;
		}

		public void SwapChildren(int nIndex1, int nIndex2)
		{
			throw new InvalidOperationException("A cam table row has no children.");
		}
	}
}
