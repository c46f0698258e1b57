// Stand-in for the native cam maths library that the GM cam segments call: it solves the floating
// trapezoid, rotary knife and 4-3-4 spline curves from the points and parameters it is given.
// Phases t run from 0 to 1 over a segment; slopes in t are the x slopes times the segment width.
using System;
using System.Runtime.InteropServices;
using _3S.ElreVia.CAMObject;
using Lorvolin.GMCProgrammer.GM.CAMObject;
using Lorvolin.GMCProgrammer.GM.Global;

public static class CamASPApiWrapper
{
    public static void CopyCAMPoint(ICAMPoint point, ref CAMPOINT_INFO info)
    {
        info.X = point.X;
        info.Y = point.Y;
        info.V = point.V;
        info.A = point.A;
        info.J = point.J;
    }

    public static void CopyCAMPoint(CAMPOINT_INFO info, ICAMPoint point)
    {
        point.X = info.X;
        point.Y = info.Y;
        point.V = info.V;
        point.A = info.A;
        point.J = info.J;
    }

    #region Floating trapezoid
    /// <summary>
    /// The acceleration runs in straight lines through the pieces: it ramps from the start value to
    /// a1 (piece 1), holds a1, ramps to a2 (five pieces) or to 0, holds 0 and ramps to a2 (seven
    /// pieces), holds a2 and ramps to the end value. a1 and a2 are chosen so that the curve reaches
    /// the end point's position and velocity; each piece is then the cubic that integrates it.
    /// </summary>
    public static bool CalcParamFTWrapper(int num, double[] widths, CAMPOINT_INFO p0, CAMPOINT_INFO p1, ref FT_Param param)
    {
        double dX = p1.X - p0.X;
        int n = num == 7 ? 7 : 5;
        // Acceleration at each piece border as c + u a1 + v a2.
        var c = new double[n + 1];
        var u = new double[n + 1];
        var v = new double[n + 1];
        c[0] = p0.A * dX * dX;
        c[n] = p1.A * dX * dX;
        u[1] = u[2] = 1;
        v[n - 1] = v[n - 2] = 1;
        // Velocity gain (the area under the acceleration) and position gain (its moment about the
        // end) over all pieces, each as a constant part and the parts that a1 and a2 scale.
        double[] dv = new double[3], dy = new double[3];
        double s = 0;
        for (int i = 0; i < n; i++)
        {
            double w = widths[i];
            double ws = w * ((1 - s) / 2 - w / 6), we = w * ((1 - s) / 2 - w / 3);
            double[] start = { c[i], u[i], v[i] }, end = { c[i + 1], u[i + 1], v[i + 1] };
            for (int k = 0; k < 3; k++)
            {
                dv[k] += w * (start[k] + end[k]) / 2;
                dy[k] += ws * start[k] + we * end[k];
            }
            s += w;
        }
        double rv = p1.V * dX - p0.V * dX - dv[0];
        double ry = p1.Y - p0.Y - p0.V * dX - dy[0];
        double det = dv[1] * dy[2] - dv[2] * dy[1];
        if (Math.Abs(det) < 1e-15)
        {
            return false;
        }
        double a1 = (rv * dy[2] - dv[2] * ry) / det;
        double a2 = (dv[1] * ry - rv * dy[1]) / det;

        var pieces = new FT_Poly[7];
        double y = p0.Y, vel = p0.V * dX;
        for (int i = 0; i < n; i++)
        {
            double w = widths[i];
            double aStart = c[i] + u[i] * a1 + v[i] * a2;
            double aEnd = c[i + 1] + u[i + 1] * a1 + v[i + 1] * a2;
            double jerk = w == 0 ? 0 : (aEnd - aStart) / w;
            pieces[i] = new FT_Poly { P0 = y, P1 = vel, P2 = aStart / 2, P3 = jerk / 6 };
            y += vel * w + aStart * w * w / 2 + jerk * w * w * w / 6;
            vel += aStart * w + jerk * w * w / 2;
        }
        param.P1X = pieces[0];
        param.P2X = pieces[1];
        param.P3X = pieces[2];
        param.P4X = pieces[3];
        param.P5X = pieces[4];
        param.P6X = pieces[5];
        param.P7X = pieces[6];
        return true;
    }
    #endregion

    #region Rotary knife
    // A knife handle holds { c1, c3, c4, y0, yMid, vSync }: the quartic y0 + c1 t + c3 t^3 + c4 t^4
    // of the first range, the middle of the rise and the synchronous slope.
    public static void CreateASPRotaryKnifeAWrapper(out IntPtr handle)
    {
        handle = GCHandle.ToIntPtr(GCHandle.Alloc(new double[6]));
    }

    public static void ReleaseASPRotaryKnifeAWrapper(IntPtr handle)
    {
        GCHandle.FromIntPtr(handle).Free();
    }

    public static void CloneRotaryKnifeAWrapper(IntPtr handle, out IntPtr clone)
    {
        clone = GCHandle.ToIntPtr(GCHandle.Alloc(((double[])Knife(handle).Clone())));
    }

    /// <summary>
    /// One knife pitch (the rise y0..y1, 360/N degrees of the knife) per sheet of length W. Around
    /// the cut in the middle of the cycle the knife tip runs with the sheet for the length L: the
    /// slope there is rise * W * N / (2 pi R). Before that range a quartic leaves the start with no
    /// acceleration and meets the synchronous line smoothly; after it the cycle mirrors the first
    /// range through the middle point, so that cycles join smoothly.
    /// </summary>
    public static bool CalcParamsRotaryKnifeAWrapper(IntPtr handle, RotaryKnifeA_Param param, ref RotrayKnifeA_SubSeg subSeg, double y0, double y1)
    {
        double[] k = Knife(handle);
        double rise = y1 - y0;
        double half = param.W > 0 ? Math.Min(param.L / param.W, 1) / 2 : 0.5;
        double vSync = param.R > 0 ? rise * param.W * param.N / (2 * Math.PI * param.R) : rise;
        double h = 0.5 - half;
        subSeg.X1 = h;
        subSeg.X2 = 1 - h;
        k[3] = y0;
        k[4] = (y0 + y1) / 2;
        k[5] = vSync;
        if (h <= 0)
        {
            // The whole cycle is synchronous: a straight rise.
            k[5] = rise;
            k[0] = k[1] = k[2] = 0;
            return true;
        }
        double d = k[4] - vSync * half - y0;
        k[2] = (d - vSync * h) / (h * h * h * h);
        k[1] = -2 * k[2] * h;
        k[0] = vSync + 2 * k[2] * h * h * h;
        return true;
    }

    public static double GetYStandardRotaryKnifeAWrapper(IntPtr handle, RotrayKnifeA_SubSeg subSeg, double t)
    {
        return KnifeValue(handle, subSeg, t, 0);
    }

    public static double GetVStandardRotaryKnifeAWrapper(IntPtr handle, RotrayKnifeA_SubSeg subSeg, double t)
    {
        return KnifeValue(handle, subSeg, t, 1);
    }

    public static double GetAStandardRotaryKnifeAWrapper(IntPtr handle, RotrayKnifeA_SubSeg subSeg, double t)
    {
        return KnifeValue(handle, subSeg, t, 2);
    }

    public static double GetJStandardRotaryKnifeAWrapper(IntPtr handle, RotrayKnifeA_SubSeg subSeg, double t)
    {
        return KnifeValue(handle, subSeg, t, 3);
    }

    public static double GetSStandardRotaryKnifeAWrapper(IntPtr handle, RotrayKnifeA_SubSeg subSeg, double t)
    {
        return KnifeValue(handle, subSeg, t, 4);
    }

    private static double[] Knife(IntPtr handle)
    {
        return (double[])GCHandle.FromIntPtr(handle).Target;
    }

    private static double KnifeValue(IntPtr handle, RotrayKnifeA_SubSeg subSeg, double t, int order)
    {
        if (handle == IntPtr.Zero)
        {
            return 0;
        }
        double[] k = Knife(handle);
        if (t >= subSeg.X1 && t <= subSeg.X2)
        {
            return order == 0 ? k[4] + k[5] * (t - 0.5) : order == 1 ? k[5] : 0;
        }
        // The last range mirrors the first through the middle point: odd orders keep their sign.
        bool mirrored = t > subSeg.X2;
        double q = mirrored ? 1 - t : t;
        double value;
        switch (order)
        {
            case 0: value = k[3] + k[0] * q + (k[2] * q + k[1]) * q * q * q; break;
            case 1: value = k[0] + (3 * k[1] + 4 * k[2] * q) * q * q; break;
            case 2: value = (6 * k[1] + 12 * k[2] * q) * q; break;
            case 3: value = 6 * k[1] + 24 * k[2] * q; break;
            default: value = 24 * k[2]; break;
        }
        if (!mirrored)
        {
            return value;
        }
        return order == 0 ? 2 * k[4] - value : order % 2 == 1 ? value : -value;
    }
    #endregion

    #region 4-3-4 spline
    /// <summary>
    /// Solves a chain of spline pieces for the accelerations at its inner points such that the
    /// velocity runs on smoothly, then writes velocity and acceleration of each inner point into
    /// both pieces that meet there. The first piece keeps its start values, the last its end values.
    /// </summary>
    public static bool CalcPreParamsSpln434Wrapper(int count, ref SPLINE434_INFO[] pieces)
    {
        // Velocity at a piece's start and end as d A_start + e A_end + f.
        var startV = new double[count, 3];
        var endV = new double[count, 3];
        for (int i = 0; i < count; i++)
        {
            CAMPOINT_INFO c0 = pieces[i].C0, c1 = pieces[i].C1;
            double h = c1.X - c0.X;
            if (h <= 0)
            {
                return false;
            }
            double slope = (c1.Y - c0.Y) / h;
            switch (pieces[i].SPLINETYPE)
            {
                case 0:
                    Set(startV, i, 0, 0, c0.V);
                    Set(endV, i, -h / 6, h / 6, 2 * slope - c0.V);
                    break;
                case 2:
                    Set(startV, i, -h / 6, h / 6, 2 * slope - c1.V);
                    Set(endV, i, 0, 0, c1.V);
                    break;
                default:
                    Set(startV, i, -h / 3, -h / 6, slope);
                    Set(endV, i, h / 6, h / 3, slope);
                    break;
            }
        }
        // Accelerations at the points 0..count; the ends are given.
        var acc = new double[count + 1];
        acc[0] = pieces[0].C0.A;
        acc[count] = pieces[count - 1].C1.A;
        int n = count - 1;
        if (n > 0)
        {
            // One equation per inner point k: end velocity of piece k-1 = start velocity of piece k.
            double[] lower = new double[n], diag = new double[n], upper = new double[n], rhs = new double[n];
            for (int j = 0; j < n; j++)
            {
                int k = j + 1;
                lower[j] = endV[k - 1, 0];
                diag[j] = endV[k - 1, 1] - startV[k, 0];
                upper[j] = -startV[k, 1];
                rhs[j] = startV[k, 2] - endV[k - 1, 2];
            }
            rhs[0] -= lower[0] * acc[0];
            rhs[n - 1] -= upper[n - 1] * acc[count];
            for (int j = 1; j < n; j++)
            {
                if (diag[j - 1] == 0)
                {
                    return false;
                }
                double m = lower[j] / diag[j - 1];
                diag[j] -= m * upper[j - 1];
                rhs[j] -= m * rhs[j - 1];
            }
            if (diag[n - 1] == 0)
            {
                return false;
            }
            acc[n] = rhs[n - 1] / diag[n - 1];
            for (int j = n - 2; j >= 0; j--)
            {
                acc[j + 1] = (rhs[j] - upper[j] * acc[j + 2]) / diag[j];
            }
        }
        for (int k = 1; k < count; k++)
        {
            double vel = startV[k, 0] * acc[k] + startV[k, 1] * acc[k + 1] + startV[k, 2];
            pieces[k - 1].C1.V = pieces[k].C0.V = vel;
            pieces[k - 1].C1.A = pieces[k].C0.A = acc[k];
        }
        return true;
    }

    /// <summary>
    /// The coefficients p0..p4 in the phase of one piece: the first piece (kind 0) is the quartic
    /// through its start position, velocity and acceleration and its end position and acceleration,
    /// the last piece (kind 2) the mirror of that, any other piece the cubic through both positions
    /// and accelerations.
    /// </summary>
    public static bool CalacParamsSpline434Wrapper(int splineType, CAMPOINT_INFO c0, CAMPOINT_INFO c1, ref double[] p)
    {
        double dX = c1.X - c0.X;
        if (dX == 0)
        {
            return false;
        }
        double y0 = c0.Y, y1 = c1.Y, v0 = c0.V * dX, v1 = c1.V * dX, a0 = c0.A * dX * dX, a1 = c1.A * dX * dX;
        p[0] = y0;
        p[2] = a0 / 2;
        if (splineType == 0)
        {
            p[1] = v0;
            double d = y1 - y0 - v0 - a0 / 2;
            p[4] = (a1 - a0 - 6 * d) / 6;
            p[3] = d - p[4];
        }
        else if (splineType == 2)
        {
            double d = y1 - y0 - a0 / 2, f = v1 - a0;
            p[4] = (a1 - a0) / 3 - (f - d);
            p[3] = (f - d - 3 * p[4]) / 2;
            p[1] = d - p[3] - p[4];
        }
        else
        {
            p[3] = (a1 - a0) / 6;
            p[1] = y1 - y0 - p[2] - p[3];
            p[4] = 0;
        }
        return true;
    }

    private static void Set(double[,] line, int i, double d, double e, double f)
    {
        line[i, 0] = d;
        line[i, 1] = e;
        line[i, 2] = f;
    }
    #endregion
}
