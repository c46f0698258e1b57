namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Form in which a cam is compiled. The table forms keep the numbers the GM ASCII files write
	/// (one-dimensional table 2, two-dimensional table 3, XYVA points 4); a new cam compiles its
	/// segments (5, the default of CAMProperty). Names that mean the same form share the value.
	/// </summary>
	public enum CAMCompileType
	{
		OpenCAMOnDevice = 1,
		CompileIntoElreviaIECTableRelative = 2,
		OneDim = CompileIntoElreviaIECTableRelative,
		CAMCompileType_ONEDIM = CompileIntoElreviaIECTableRelative,
		CompileIntoElreviaIECTableAbsolute = 3,
		Absolute = CompileIntoElreviaIECTableAbsolute,
		TwoDim = CompileIntoElreviaIECTableAbsolute,
		CAMCompileType_TWODIM = CompileIntoElreviaIECTableAbsolute,
		CompileIntoSMCElreviaXYVA = 4,
		EleCAMCompileType_XYVA = CompileIntoSMCElreviaXYVA,
		CompileIntoSMCElrevia = 5,
		Polynomial3 = CompileIntoSMCElrevia,
		C3NEXT = 6
	}
}
