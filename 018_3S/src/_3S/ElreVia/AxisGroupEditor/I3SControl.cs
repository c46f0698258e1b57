namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// A control of the axis group editor handed to other plug-ins.
	/// </summary>
	public interface I3SControl
	{
	}
}
