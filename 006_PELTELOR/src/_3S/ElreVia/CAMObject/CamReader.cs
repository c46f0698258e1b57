using System;
using System.Collections;
using System.IO;
using System.Text;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Reads the binary .cam file CamWriter writes. A file of another tag or version, an unknown
	/// segment type or a truncated file is refused. The segments are read exactly, so the cam
	/// compiles them as segments.
	/// </summary>
	static class CamReader
	{
		/// <summary>
		/// The out values stay null until the whole file has been read, so a false return never
		/// hands out partial data. compileType is not stored in the file and is always
		/// CompileIntoSMCElrevia.
		/// </summary>
		public static bool Deserialize(Stream stream, out ICAMArea dimension, out ArrayList tappetTracks, out ArrayList segments, out CAMCompileType compileType)
		{
			dimension = null;
			tappetTracks = null;
			segments = null;
			compileType = CAMCompileType.CompileIntoSMCElrevia;
			try
			{
				// leaveOpen is true, so the caller's stream stays open after reading.
				using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
				{
					// The tag and version must both match CamWriter's, or nothing more is read.
					if (reader.ReadString() != CamWriter.TAG || reader.ReadInt32() != CamWriter.VERSION)
						return false;
					double dMasterStart = reader.ReadDouble();
					double dSlaveStart = reader.ReadDouble();
					double dMasterEnd = reader.ReadDouble();
					double dSlaveEnd = reader.ReadDouble();
					// The bounds are read in the order master start, slave start, master end,
					// slave end, and the constructor takes them in that order.
					var area = new CAMArea(dMasterStart, dSlaveStart, dMasterEnd, dSlaveEnd);

					var tracks = new ArrayList();
					// A zero or negative count reads as no entries.
					for (int nTracks = reader.ReadInt32(); nTracks > 0; nTracks--)
					{
						var track = new CAMTappetTrack(reader.ReadInt32());
						for (int nTappets = reader.ReadInt32(); nTappets > 0; nTappets--)
						{
							// Each tappet is stored as its position, then the action types of its
							// positive and negative passes.
							ICAMTappet tappet = track.GetTappet(track.InsertTappet(reader.ReadDouble()));
							tappet.PositivePass.ActionType = (CAMTappetActionType)reader.ReadInt32();
							tappet.NegativePass.ActionType = (CAMTappetActionType)reader.ReadInt32();
						}
						tracks.Add(track);
					}

					var manager = new CAMSegmentManager();
					var segs = new ArrayList();
					for (int nSegments = reader.ReadInt32(); nSegments > 0; nSegments--)
					{
						string stType = reader.ReadString();
						ICAMPoint start = ReadPoint(reader);
						ICAMPoint end = ReadPoint(reader);
						ICAMSegment segment = manager.CreateSegment(stType, start, end);
						// An unknown segment type refuses the whole file.
						if (segment == null)
							return false;
						var additional = segment as ICamSegmentWithAdditionalParameters;
						// Only segment types with additional parameters have a lambda stored after
						// their points.
						if (additional != null && !additional.SetLambda(reader.ReadDouble()))
							return false;
						segs.Add(segment);
					}

					dimension = area;
					tappetTracks = tracks;
					segments = segs;
					return true;
				}
			}
			catch (EndOfStreamException)
			{
				return false;
			}
			catch (IOException)
			{
				return false;
			}
		}

		private static ICAMPoint ReadPoint(BinaryReader reader)
		{
			// A point is stored as five consecutive doubles.
			return new CAMPoint(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
		}
	}
}
