/*
 * Contracts for an axis system: getting, editing and restoring its config, viewport bounds held as
 * object arrays, and PointF conversion against a PlotLib, with the reverse conversion in the
 * derived interface.
 */
using System;
using System.Drawing;

namespace Lorvolin.GMProgrammer.GMPlotLib
{
	public interface IAxisSystemInterface
	{
		bool EditProperties(AxisSystemConfigClass pAxisConfig);
		AxisSystemConfigClass GetProperties();
		bool SetViewPort(Object[] oFrontiersX, Object[] oFrontiersY, out Object[] oldX, out Object[] oldY);
		Object[] GetViewPort(bool bReturnX);
		PointF RealToVirtual(PointF p, PlotLib pb);
		int ForceFrontiers { get; set; }
		void RestoreConfig();
	}

	public interface IAxisSystemInterface2 : IAxisSystemInterface
	{
		PointF VirtualToReal(PointF p, PlotLib pb);
	}
}
