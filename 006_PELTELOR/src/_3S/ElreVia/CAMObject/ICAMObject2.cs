namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Cam with tappet tracks, each known by its ID.
	/// </summary>
	public interface ICAMObject2 : ICAMObject
	{
		int NumberOfTappetTracks { get; }
		ICAMTappetTrack GetTappetTrack(int n);
		ICAMTappetTrack GetTappetTrackByID(int iID);
		bool AppendTappetTrack(int iID);
		bool DeleteTappetTrack(int iID);
	}
}
