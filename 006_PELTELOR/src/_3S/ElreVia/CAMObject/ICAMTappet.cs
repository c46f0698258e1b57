using System;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// A tappet at position X with one action for each pass direction.
	/// </summary>
	public interface ICAMTappet : ICloneable
	{
		double X { get; set; }
		ICAMTappetAction PositivePass { get; set; }
		ICAMTappetAction NegativePass { get; set; }
	}
}
