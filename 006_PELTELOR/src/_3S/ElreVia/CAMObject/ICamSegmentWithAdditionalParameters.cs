namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Segment with two shape parameters besides its points; each setter returns false and
	/// changes nothing when the value is out of range.
	/// </summary>
	public interface ICamSegmentWithAdditionalParameters
	{
		double Lambda { get; }
		double AccelerationParameter { get; }
		bool SetLambda(double value);
		bool SetAccelerationParameter(double value);
	}
}
