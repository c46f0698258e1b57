/*
 * Contracts for a disposable graph: visibility, config edit and restore, access to its axis
 * system, and data given as full arrays or single points.
 */
using System;
using Lorvolin.GMProgrammer.GMPlotLib;

namespace Lorvolin.GMProgrammer.GMPlotLib
{
	public interface IGraphInterface : IDisposable
	{
		bool Visible
		{
			get;
			set;
		}
		bool EditProperties(GraphTypeConfigClass pConfig);
		IAxisSystemInterface GetAxisSystem();
		GraphTypeConfigClass GetProperties();
		bool FillData(Object[][] pX, Object[][] pY);
		bool AddSingleDataPoint(Object [] x, Object[] y);

		void RestoreConfig();
	}

	public interface ILineGraphInterface : IGraphInterface
	{
		/// <summary>
		/// This overload takes one X array beside an array of Y arrays, plus a PlotLib.
		/// </summary>
		bool FillData(Object[] pX, Object[][] pY, PlotLib pb);
		bool AddSingleDataPoint(Object x, Object[] y);
	}
}
