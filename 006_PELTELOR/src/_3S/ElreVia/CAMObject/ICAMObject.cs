using System;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
	public interface ICAMObject : IObject
	{
		string Name { get; set; }
		ICAMArea Dimension { get; set; }
		bool Periodic { get; set; }
		double Period { get; set; }
		ICAMSegmentManager CAMSegmentManager { get; }

		int NumberOfPoints { get; }
		int NumberOfSegments { get; }
		ICAMPoint GetPoint(int n);
		ICAMSegment GetSegment(int n);
		ICAMSegment GetSegmentWithPoint(double x);
		ICAMPoint GetClosestPoint(double x);
		int GetIndexOfPoint(ICAMPoint cp);
		int GetIndexOfSegment(ICAMSegment cs);

		/// <summary>
		/// Takes the five values of the new point in the order X, Y, V, A, J.
		/// </summary>
		bool InsertPoint(double X, double Y, double V, double A, double J);
		bool ModifyPoint(int n, ICAMPoint point);
		/// <summary>
		/// Overloads address the point either by index or by the point itself.
		/// </summary>
		bool ModifyPoint(ICAMPoint pOrig, ICAMPoint pNew);
		bool ModifySegment(int n, ICAMSegment segment);
		bool DeleteObject(Object o);
		bool CheckDimension();
		bool CheckPeriod();

		bool GetContinuityRequirement(int iOrder);
		void SetContinuityRequirement(int iOrder, bool value);

		double CalcSlaveValue(double x);
		double CalcVelValue(double x);
		double CalcAccValue(double x);
		double CalcJerkValue(double x);
		double MinVelocity { get; }
		double MaxVelocity { get; }
		double MinAcceleration { get; }
		double MaxAcceleration { get; }
		double MinJerk { get; }
		double MaxJerk { get; }

		/// <summary>
		/// The content is passed as an ICAMDataContent, which has no members, so callers cannot
		/// inspect it through this interface.
		/// </summary>
		ICAMDataContent GetCAMDataContent();
		void SetCAMDataContent(ICAMDataContent cdc);
	}
}
