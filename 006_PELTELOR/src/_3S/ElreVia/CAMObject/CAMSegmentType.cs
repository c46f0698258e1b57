namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Kind of a cam segment. The upper-case names are the standard segments' spellings, the
	/// others those of the GM segments; a name that means the same kind shares its value.
	/// </summary>
	public enum CAMSegmentType
	{
		LINE = 0,
		Line = LINE,
		Poly3 = 1,
		POLY5 = 2,
		Poly5 = POLY5,
		POLY7 = 3,
		INCLINED_SINE = 4,
		MODIFIED_SINE = 5,
		campleSegmentTypeRotatingKnife = 6,
		Other = 7,
		campleSegmentTypeUnknown = 8
	}
}
