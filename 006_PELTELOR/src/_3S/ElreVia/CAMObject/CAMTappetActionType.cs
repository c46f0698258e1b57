namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// What a tappet does when the master passes it: nothing, switch on, switch off or invert. The
	/// editor treats the value as two bits (On and Direction) and lists the names in this order;
	/// A, B and C are the action names of the generated code, the others the GM spellings.
	/// </summary>
	public enum CAMTappetActionType
	{
		None = 0,
		CAMTAPPETACTION_NONE = None,
		On = 1,
		A = On,
		Dwell = On,
		CAMTAPPETACTION_ON = On,
		Off = 2,
		B = Off,
		Direction = Off,
		Toggle = Off,
		CAMTAPPETACTION_OFF = Off,
		Inv = 3,
		C = Inv,
		TapetActionTypeState = Inv
	}
}
