namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// The four bounds of a cam; CamReader reads master start, slave start, master end, slave end.
	/// </summary>
	public interface ICAMArea : System.ICloneable
	{
		double dMasterStart { get; set; }
		double dMasterEnd { get; set; }
		double dSlaveStart { get; set; }
		double dSlaveEnd { get; set; }
	}
}
