using System;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// A numbered track of tappets, reached either by index or by tappet instance.
	/// </summary>
	public interface ICAMTappetTrack : ICloneable
	{
		int ID { get; set; }
		int NumberOfTappets { get; }
		ICAMTappet GetTappet(int n);
		int GetIndexOfTappet(ICAMTappet tappet);
		int InsertTappet(double x);
		bool ModifyTappet(ICAMTappet tappetOrig, ICAMTappet tappetNew);
		bool ModifyTappet(int n, ICAMTappet tappetNew);
		bool DeleteTappet(int n);
		bool DeleteTappet(ICAMTappet tappet);
	}
}
