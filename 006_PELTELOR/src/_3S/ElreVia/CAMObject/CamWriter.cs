using System.Collections;
using System.IO;
using System.Text;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Writes a cam as a binary .cam file (little-endian): the tag "CAM", the format version, the
	/// area (master start, slave start, master end, slave end), the tappet tracks (ID, tappets as
	/// x, positive and negative action) and the segments (type name, start and end point as
	/// X, Y, V, A, J, then lambda for a segment with additional parameters).
	/// </summary>
	static class CamWriter
	{
		public const string TAG = "CAM";
		public const int VERSION = 1;

		public static bool Serialize(Stream stream, ICAMArea dimension, ArrayList tappetTracks, ArrayList segments)
		{
			try
			{
				using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
				{
					writer.Write(TAG);
					writer.Write(VERSION);
					writer.Write(dimension.dMasterStart);
					writer.Write(dimension.dSlaveStart);
					writer.Write(dimension.dMasterEnd);
					writer.Write(dimension.dSlaveEnd);

					writer.Write(tappetTracks.Count);
					foreach (ICAMTappetTrack track in tappetTracks)
					{
						writer.Write(track.ID);
						writer.Write(track.NumberOfTappets);
						for (int i = 0; i < track.NumberOfTappets; i++)
						{
							ICAMTappet tappet = track.GetTappet(i);
							writer.Write(tappet.X);
							writer.Write((int)tappet.PositivePass.ActionType);
							writer.Write((int)tappet.NegativePass.ActionType);
						}
					}

					writer.Write(segments.Count);
					foreach (ICAMSegment segment in segments)
					{
						writer.Write(segment.SegmentType);
						WritePoint(writer, segment.StartPoint);
						WritePoint(writer, segment.EndPoint);
						var additional = segment as ICamSegmentWithAdditionalParameters;
						if (additional != null)
							writer.Write(additional.Lambda);
					}
				}
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}

		private static void WritePoint(BinaryWriter writer, ICAMPoint point)
		{
			writer.Write(point.X);
			writer.Write(point.Y);
			writer.Write(point.V);
			writer.Write(point.A);
			writer.Write(point.J);
		}
	}
}
