namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// The four plots of the graph tab, top to bottom.
	/// </summary>
	public enum GraphType
	{
		Position = 0,
		Velocity = 1,
		Acceleration = 2,
		Jerk = 3
	}
}
