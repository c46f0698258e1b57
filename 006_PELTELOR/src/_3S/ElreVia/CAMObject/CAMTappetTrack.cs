/*
 * Keeps one track's tappets in an ArrayList sorted by master position X. Inserting or modifying
 * places a tappet after every tappet whose X is not greater, which relies on the list already
 * being sorted. Bad indexes or unknown tappets give null, -1 or false.
 */
using System.Collections;
using System.Linq;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Lorvolin.GMProgrammer.GMCAMObject;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// A tappet track: the tappets of one group ID, ordered by their master position.
	/// </summary>
	[TypeGuid("{5B0E2C77-8F41-4D6A-9E13-6A2D4C8B1F05}"), StorageVersion("3.3.0.0")]
	public class CAMTappetTrack : GenericObject2, ICAMTappetTrack
	{
		[DefaultSerialization("ID"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Copy)]
		private int _ID;

		[DefaultSerialization("Tappets"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private ArrayList _Tappets = new ArrayList();

		public CAMTappetTrack()
		{
		}

		public CAMTappetTrack(int iID)
		{
			_ID = iID;
		}

		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		public int NumberOfTappets
		{
			get { return _Tappets.Count; }
		}

		public ICAMTappet GetTappet(int n)
		{
			if (n < 0 || n >= _Tappets.Count)
				return null;
			return (ICAMTappet)_Tappets[n];
		}

		public int GetIndexOfTappet(ICAMTappet tappet)
		{
			return tappet == null ? -1 : _Tappets.IndexOf(tappet);
		}

		/// <summary>
		/// A new tappet at x (switching on when passed forward, off when passed backward), placed
		/// before the first tappet further right; returns its index.
		/// </summary>
		public int InsertTappet(double x)
		{
			// TakeWhile stops at the first tappet right of x, so with tappets at 10, 20, 20, 30 a
			// call with 20 counts 3 and puts the new tappet after the equal ones.
			int n = _Tappets.Cast<ICAMTappet>().TakeWhile(t => t.X <= x).Count();
			var tappet = new CAMTappet();
			tappet.X = x;
			_Tappets.Insert(n, tappet);
			return n;
		}

		public bool ModifyTappet(ICAMTappet tappetOrig, ICAMTappet tappetNew)
		{
			int n = GetIndexOfTappet(tappetOrig);
			if (n == -1 || tappetNew == null)
				return false;
			// The original is removed first so it is not counted when the new position is found;
			// an unknown original or a null replacement leaves the list unchanged.
			_Tappets.RemoveAt(n);
			_Tappets.Insert(_Tappets.Cast<ICAMTappet>().TakeWhile(t => t.X <= tappetNew.X).Count(), tappetNew);
			return true;
		}

		public bool ModifyTappet(int n, ICAMTappet tappetNew)
		{
			// A bad index returns false here rather than throwing on the indexer.
			return n >= 0 && n < _Tappets.Count && ModifyTappet((ICAMTappet)_Tappets[n], tappetNew);
		}

		public bool DeleteTappet(int n)
		{
			if (n < 0 || n >= _Tappets.Count)
				return false;
			_Tappets.RemoveAt(n);
			return true;
		}

		public bool DeleteTappet(ICAMTappet tappet)
		{
			return DeleteTappet(GetIndexOfTappet(tappet));
		}
	}
}
