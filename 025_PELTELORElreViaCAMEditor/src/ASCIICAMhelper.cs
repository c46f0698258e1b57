/*
 * Moves cam data between a cam object and files, in two forms: a serialized cam file handled by
 * the object's ICAMSerializable support, and a two-column text table of master and slave values.
 * Reading a table works in stages: it parses and checks every row, asks how many points to keep,
 * rebuilds the object's points from the rows, derives velocities and accelerations by finite
 * differences, and then thins the points evenly. Writing a table samples the slave value at
 * equidistant master positions. GetCAMObject links the commands to the active CAM editor and takes
 * an undo copy before handing out an object for change.
 */
using System;
using System.Collections;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.LanguageModel;
using System.IO;
using _3S.ElreVia.Utilities;
using Lorvolin.GMProgrammer.GMCAMEditor;

namespace _3S.ElreVia.CAMEditor
{
	public class ASCIICAMhelper
	{
		public ASCIICAMhelper()
		{
		}

		/// <summary>
		/// Returns false without opening the file when the object cannot deserialize itself. An
		/// exception from Deserialize is also reported as false, and the stream is closed in every
		/// case.
		/// </summary>
		public bool ReadCamFile(ICAMObject co, string str)
		{
			ICAMSerializable camSer = co as ICAMSerializable;
			if (camSer == null)
			{
				return false;
			}
			var fs = new FileStream(str, FileMode.Open, FileAccess.Read);
			try
			{
				return camSer.Deserialize(fs);
			}
			catch
			{
				return false;
			}
			finally
			{
				fs.Close();
			}
		}

		public bool WriteCamFile(ICAMObject co, string str)
		{
			ICAMSerializable camSer = co as ICAMSerializable;
			if (camSer == null)
			{
				return false;
			}
			// FileMode.Create makes a new file or truncates an existing one before the object
			// serializes into it.
			var fs = new AuthFileStream(str, FileMode.Create);
			try
			{
				return camSer.Serialize(fs);
			}
			catch
			{
				return false;
			}
			finally
			{
				fs.Close();
			}
		}

		public bool ReadASCIIFile(ICAMObject co, string str)
		{
			var camObject = co as ICAMObject3;
			if (camObject == null)
			{
				return false;
			}

			IConverterFromIEC converter = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
			var masterPoints = new ArrayList();
			var slavePoints = new ArrayList();

			// Minimums start high and maximums low, so the first parsed row sets all four bounds.
			double dMasterMin = 1e10;
			double dMasterMax = -1e10;
			double dSlaveMin = 1e10;
			double dSlaveMax = -1e10;

			try
			{
				using (AuthFileStream fileStream = AuthFile.OpenRead(str))
				using (StreamReader sr = new StreamReader(fileStream))
				{
					while (!sr.EndOfStream)
					{
						string line = sr.ReadLine();

						int iSeperator = -1;

						//Automatically detect if ascii-file is semicolomn , tab or comma separated 
						iSeperator = line.IndexOf(';');
						if (iSeperator == -1)
							iSeperator = line.IndexOf('\t');
						if (iSeperator == -1)
							iSeperator = line.IndexOf(',');

						// A separator at index 0 or as the last character would leave one side
						// empty, so such lines are skipped, as are lines without any separator.
						// For "10;20", str1 is "10" and str2 is "20".
						if (iSeperator > 0 && iSeperator < line.Length - 1)
						{
							string str1 = line.Substring(0, iSeperator);
							string str2 = line.Substring(iSeperator + 1);

							double dX = 0.0;
							double dY = 0.0;
							try
							{
								object value;
								TypeClass type;
								// Values without a dot are parsed as integers; a parse failure
								// skips the line.
								if (str1.IndexOf('.') == -1) 
								{
									dX = long.Parse(str1);
								}
								else
								{
									// Dotted values go through the IEC converter, and the result
									// is unboxed as a double. A failure there is caught below and
									// skips the line.
									converter.GetReal(str1, out value, out type);
									dX = (double)value;
								}

								if (str2.IndexOf('.') == -1) 
								{
									dY = long.Parse(str2);
								}
								else
								{
									converter.GetReal(str2, out value, out type);
									dY = (double)value;
								}
							}
							catch
							{
								continue;
							}

							// Master values must not decrease from row to row. Equal neighbours
							// are accepted, but a smaller value aborts the whole import with false
							// before the object is touched.
							if (masterPoints.Count > 0)
							{
								if ((double)masterPoints[masterPoints.Count - 1] > dX)
								{
									return false;
								}
							}

							masterPoints.Add(dX);
							slavePoints.Add(dY);

							dMasterMin = Math.Min(dMasterMin, dX);
							dMasterMax = Math.Max(dMasterMax, dX);
							dSlaveMin = Math.Min(dSlaveMin, dY);
							dSlaveMax = Math.Max(dSlaveMax, dY);
						}
					}
				}
			}
			catch
			{
				return false;
			}

			// Two rows or fewer are rejected, so at least three rows reach the point dialog.
			if (masterPoints.Count <= 2)
			{
				return false;
			}

			int iNewPoints = 0;
			// The user picks how many points to keep, from 2 up to the number of parsed rows,
			// defaulting to all of them.
			NumberPointsDialog npd = new NumberPointsDialog();
			npd.Min = 2;
			npd.Max = masterPoints.Count;
			npd.Value = masterPoints.Count;

			if (npd.ShowDialog(APEnvironment.FrameForm) == System.Windows.Forms.DialogResult.OK)
			{
				iNewPoints = npd.Value;
			}
			else
			{
				// Cancelling at this stage leaves the cam object unchanged and still reports
				// success.
				return true;
			}

			/*
			 * 
			 * Transfer the data to the cam object
			 * 
			 * */

			bool bPeriode = co.Periodic;
			// Periodicity is switched off while the points are rebuilt, and is restored below with
			// a recomputed period.
			co.Periodic = false;

			co.Dimension.dMasterStart = dMasterMin;
			co.Dimension.dMasterEnd = dMasterMax;
			// The master range is set exactly to the data, but the slave range is only widened, so
			// an existing wider slave range is kept.
			co.Dimension.dSlaveStart = Math.Min(co.Dimension.dSlaveStart, dSlaveMin);
			co.Dimension.dSlaveEnd = Math.Max(co.Dimension.dSlaveEnd, dSlaveMax);

			// Deleting index 1 repeatedly removes every interior point. Only the first and last
			// points remain, to be reused as endpoints.
			while (co.NumberOfPoints > 2)
			{
				co.DeleteObject(co.GetPoint(1));
			}

			//no tappet tracks
			while (camObject.NumberOfTappetTracks > 0)
			{
				((ICAMObject)camObject).DeleteObject(camObject.GetTappetTrack(0));
			}

			ICAMPoint camPoint;

			// Both kept points are first moved to the data's master bounds, so the interior rows
			// inserted below fall between them.
			camPoint = (ICAMPoint)co.GetPoint(0).Clone();
			camPoint.X = dMasterMin;
			camPoint.Y = dSlaveMin;
			co.ModifyPoint(0, camPoint);

			camPoint = (ICAMPoint)co.GetPoint(1).Clone();
			camPoint.X = dMasterMax;
			camPoint.Y = dSlaveMin;
			co.ModifyPoint(1, camPoint);

			for (int i = 0; i < masterPoints.Count; i++)
			{
				if ((i > 0) && (i < (masterPoints.Count - 1)))
				{
					// Interior rows get a central-difference velocity. For example, with
					// neighbours (0,0) and (3,4) around a row, the slope is (4-0)/(3-0) = 1.333.
					co.InsertPoint(
						(double)masterPoints[i], 
						(double)slavePoints[i],
						((double)slavePoints[i + 1] - (double)slavePoints[i - 1]) / ((double)masterPoints[i + 1] - (double)masterPoints[i - 1]),
						0.0,
						0.0);
				}
				else
				{
					// Endpoints are cloned from point 0 to keep its other settings and get a
					// one-sided slope. When the neighbour lies within 1e-8 on the master axis, V
					// keeps the cloned value.
					camPoint = (ICAMPoint)co.GetPoint(0).Clone();
					camPoint.X = (double)masterPoints[i];
					camPoint.Y = (double)slavePoints[i];
					if (i == 0)
					{
						if (Math.Abs((double)masterPoints[1] - (double)masterPoints[0]) > 1e-8)
						{
							camPoint.V = ((double)slavePoints[1] - (double)slavePoints[0]) / ((double)masterPoints[1] - (double)masterPoints[0]);
						}
					}
					else if (i == (masterPoints.Count - 1))
					{
						if (Math.Abs((double)masterPoints[i] - (double)masterPoints[i - 1]) > 1e-8)
						{
							camPoint.V = ((double)slavePoints[i] - (double)slavePoints[i - 1]) / ((double)masterPoints[i] - (double)masterPoints[i - 1]);
						}
					}
					// Once the interior rows are inserted, the object holds one point per row, so
					// index Count - 1 is the last point.
					co.ModifyPoint(i, camPoint);
				}
			}

			if (bPeriode)
			{
				// The period is the slave change across the table; for example, a first Y of 0 and
				// a last Y of 360 give 360. A table whose ends are level falls back to the slave
				// range, and then to 360.
				double dPeriod = Math.Abs(co.GetPoint(0).Y - co.GetPoint(co.NumberOfPoints - 1).Y);
				if (dPeriod == 0)
				{
					dPeriod = co.Dimension.dSlaveEnd - co.Dimension.dSlaveStart;
				}
				if (dPeriod == 0)
				{
					dPeriod = 360;
				}
				co.Period = dPeriod;
				co.Periodic = true;
			}

			// Accelerations are derived from the velocities just set, in the same pattern:
			// one-sided at both ends and central in between. Each is skipped when the master
			// spacing is under 1e-8.
			for (int i = 0; i < masterPoints.Count; i++)
			{
				camPoint = (ICAMPoint)co.GetPoint(i).Clone();
				ICAMPoint prevPoint = co.GetPoint(i - 1);
				ICAMPoint curPoint = co.GetPoint(i);
				ICAMPoint succPoint = co.GetPoint(i + 1);
				if (i == 0)
				{
					if (Math.Abs((double)succPoint.X - (double)curPoint.X) > 1e-8)
					{
						camPoint.A = ((double)succPoint.V - (double)curPoint.V) / ((double)succPoint.X - (double)curPoint.X);
					}
				}
				else if (i == (masterPoints.Count - 1))
				{
					if (Math.Abs((double)curPoint.X - (double)prevPoint.X) > 1e-8)
					{
						camPoint.A = ((double)curPoint.V - (double)prevPoint.V) / ((double)curPoint.X - (double)prevPoint.X);
					}
				}
				else
				{
					if (Math.Abs((double)succPoint.X - (double)prevPoint.X) > 1e-8)
					{
						camPoint.A = ((double)succPoint.V - (double)prevPoint.V) / ((double)succPoint.X - (double)prevPoint.X);
					}
				}
				co.ModifyPoint(i, camPoint);
			}

			// Thinning keeps both endpoints and removes iToDelete interior points. It walks from
			// the highest interior index downward, so a deletion never shifts an index still to be
			// visited.
			int iMaxPoint = co.NumberOfPoints - 2;
			int iToDelete = co.NumberOfPoints - iNewPoints;

			if (iToDelete > 0)
			{
				int iDeleted = 0;
				for (int i = iMaxPoint; i > 0; i--)
				{
					// This test spreads the deletions evenly. Example: reducing 6 points to 4
					// gives iMaxPoint 4 and iToDelete 2. i=4 passes (4 <= 4), i=3 fails (12 <= 8),
					// i=2 passes (12 <= 12) and i=1 fails (20 <= 16), so points 4 and 2 are
					// removed.
					if ((2 * iDeleted + 1) * iMaxPoint <= 2 * iToDelete * (iMaxPoint - i + 1))
					{
						co.DeleteObject(co.GetPoint(i));
						iDeleted++;
					}
				}
			}
			return true;

		}

		/// <summary>
		/// Writes the given number of equidistant cam points into a txt-file
		/// </summary>
		public bool WriteASCIIFile(ICAMObject co, string str, int iNumberOfPoints)
		{
			var camObject = co as ICAMObject3;
			if (camObject == null)
			{
				return false;
			}

			IConverterToIEC converter = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, false, DisplayMode.Decimal);
			try
			{
				using (
					AuthFileStream fileStream = new AuthFileStream(str, FileMode.Create))
				using (StreamWriter sw = new StreamWriter(fileStream))
				{
					for (int i = 0; i < iNumberOfPoints; i++)
					{
						// Samples run from dMasterStart to dMasterEnd inclusive; a start of 0, an
						// end of 360 and 5 points give 0, 90, 180, 270 and 360.
						double dArgument = camObject.Dimension.dMasterStart + (camObject.Dimension.dMasterEnd - camObject.Dimension.dMasterStart) * i / (iNumberOfPoints - 1);
						sw.Write(converter.GetReal(dArgument, TypeClass.LReal));
						// Each line holds the master value, a semicolon and space, and the slave
						// value the object computes for that master value.
						sw.Write("; ");
						sw.WriteLine(converter.GetReal(camObject.CalcSlaveValue(dArgument), TypeClass.LReal));
						sw.Flush();
					}
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		public static ICAMObject GetCAMObject(bool bToModify)
		{
			// Returns null unless the active view is a CAM editor. With bToModify, the editor
			// first stores an undo copy of the object it returns for false, then returns the
			// object opened for change.
			var editor = APEnvironment.Engine.Frame.ActiveView as CAMEditor;
			if (editor != null)
			{
				if (bToModify)
				{
					editor.SaveCAMForUndo(editor.GetCAMObject(false));
				}
				return editor.GetCAMObject(bToModify);
			}
			return null;
		}
	}
}
