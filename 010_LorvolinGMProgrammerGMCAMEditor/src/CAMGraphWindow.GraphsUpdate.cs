/*
 * Rebuilds the four CAM plots (position, velocity, acceleration and jerk) from the editor's
 * current CAM object and selection. Graphs_Update clears every plot and samples each completed
 * segment on a shared grid into per-segment X and value rows. It also splits the CAM points into
 * editable and non-editable sets and gives all these arrays to named LineGraph layers through
 * FillData. Each layer is looked up by type name and created on first use, with one pen colour per
 * plot, so the four plots are built and filled in step. The current selection decides which extra
 * layers are drawn: thick highlight lines for selected segments, or a single highlighted point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Lorvolin.GMProgrammer.GMPlotLib;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using _3S.ElreVia.CAMObject;
using LineGraph = Lorvolin.GMProgrammer.GMPlotLib.PlotLib.LineGraph;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
  /// <summary>
  /// UserControl displaying CAM Graph
  /// </summary>
  public partial class CAMGraphWindow : UserControl
  {

    #region Private_Motheds

    /// <summary>
    /// Clears the plots, then reads the CAM object and the selection, and fills every layer in a
    /// fixed order: tappets, highlight rows, point sets, curve samples, then the
    /// selection-dependent layers. CheckSelection runs before anything reads _editor.Selection, and
    /// the selection is read again at each branch rather than held in a local.
    /// </summary>
    private void Graphs_Update()
    {
      // Clearing first makes each call rebuild from the current data; each GetGraph null check
      // below adds a named layer only when the plot does not already hold one of that name.
      _plPosition.ClearGraphList();
      _plVelocity.ClearGraphList();
      _plAcceleration.ClearGraphList();
      _plJerk.ClearGraphList();

      // segCount is the first segment index the FillData loop visits; at 0 every segment is
      // considered.
      CheckSelection();
      int segCount = 0;
      // The as cast yields null for an object that does not implement ICAMObject2, which triggers
      // the early return below.
      ICAMObject2 camObject = _editor.GetCAMObject(false) as ICAMObject2 ;
      #region TappetGraph

      // Every layer is attached to axis 0 of its plot, so all four axes must exist; this test
      // comes after the clears, so an early return leaves all four plots empty.
      if (_plPosition.GetAxis(0) == null ||
          _plVelocity.GetAxis(0) == null ||
          _plAcceleration.GetAxis(0) == null ||
          _plJerk.GetAxis(0) == null ||
          camObject==null)
        return;
      int nmax;
      // nmax is the number of highlight rows: one per selected item for a multi-selection (0 for
      // an empty list), otherwise one row for a single point or for no selection.
      if (_editor.Selection is System.Collections.ArrayList)
        nmax = ((System.Collections.ArrayList)_editor.Selection).Count;
      else
        nmax = 1;

      // Tappets from all tracks go into a single row, so the tappet layer draws one series.
      object[][] xtappet = new object[1][];
      object[][] ytappet = new object[1][];
      // First pass only sizes the row: e.g. two tracks holding 3 and 2 tappets give count 5.
      int count = 0;
      int nj = 0;
      for (; nj < camObject.NumberOfTappetTracks; ++nj)
        count += camObject.GetTappetTrack(nj).NumberOfTappets;
      xtappet[0] = new object[count];
      ytappet[0] = new object[count];
      int i = 0;
      int j = 0;
      // Second pass fills in track order, so i runs from 0 to count - 1 across track boundaries
      // without resetting.
      for (; j < camObject.NumberOfTappetTracks; ++j)
      {
        ICAMTappetTrack tappetTrack = camObject.GetTappetTrack(j);
        int k = 0;
        for (; k < tappetTrack.NumberOfTappets; ++k)
        {
          ICAMTappet tappet = tappetTrack.GetTappet(k);
          xtappet[0][i] = tappet.X;
          // The Y of each tappet marker is the slave value computed at the tappet's X, so the
          // markers sit on the position curve.
          ytappet[0][i] = camObject.CalcSlaveValue(tappet.X);
          ++i;
        }
      }

      // The tappet layer is created only when there is at least one tappet; the fill near the end
      // uses the same count test before looking the layer up.
      if (count > 0)
      {
        if (_plPosition.GetGraph("TappetGraph") == null)
        {
          _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass
          {
            PPen = new Pen(Color.Gray, 1f),
            NType = 6,
            StTypeName = "TappetGraph"
          });
        }
      }
      #endregion

      #region SolidLine

      // One highlight row per selected item; rows stay null until a selected completed segment
      // allocates one in the FillData region.
      object[][] xs = new object[nmax][];
      object[][] ys = new object[nmax][];
      object[][] vs = new object[nmax][];
      object[][] accs = new object[nmax][];
      object[][] jerks = new object[nmax][];
      if (_editor.Selection != null)
      {
        // Highlight pens are 4 wide, against 1 for the plain layers, in the per-plot colour used
        // throughout: black for position, blue for velocity, green for acceleration, orange for
        // jerk.
        GraphTypeConfigClass titPos = new GraphTypeConfigClass();
        titPos.PPen = new Pen(Color.Black, 4f);
        GraphTypeConfigClass titVel = new GraphTypeConfigClass();
        titVel.PPen = new Pen(Color.Blue, 4f);
        GraphTypeConfigClass titAcc = new GraphTypeConfigClass();
        titAcc.PPen = new Pen(Color.Green, 4f);
        GraphTypeConfigClass titJerk = new GraphTypeConfigClass();
        titJerk.PPen = new Pen(Color.Orange, 4f);
        // A multi-selection gets SolidLineGraph layers with NType 1; only the position plot is
        // checked for an existing layer, so all four plots rely on their layers being added
        // together.
        if (_editor.Selection is System.Collections.ArrayList)
        {
          titPos.NType = 1;
          titVel.NType = 1;
          titAcc.NType = 1;
          titJerk.NType = 1;
          titPos.StTypeName = "SolidLineGraph";
          titVel.StTypeName = "SolidLineGraph";
          titAcc.StTypeName = "SolidLineGraph";
          titJerk.StTypeName = "SolidLineGraph";
          if (_plPosition.GetGraph("SolidLineGraph") == null)
          {
            _plPosition.AddGraph(_plPosition.GetAxis(0), titPos);
            _plVelocity.AddGraph(_plVelocity.GetAxis(0), titVel);
            _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), titAcc);
            _plJerk.AddGraph(_plJerk.GetAxis(0), titJerk);
          }
        }
        else if (_editor.Selection is ICAMPoint2)
        {
          // A single ICAMPoint2 selection gets one two-slot row per quantity; both slots are later
          // set to that point's values.
          xs[0] = new object[2];
          ys[0] = new object[2];
          vs[0] = new object[2];
          accs[0] = new object[2];
          jerks[0] = new object[2];
        }
      }
      #endregion



      #region FillEditableData

      // FillData takes X and values as object[][], so each list below is wrapped as a one-row
      // jagged array. The xp/yp group holds editable points and the ux/uy group non-editable ones,
      // each quantity with its own X row so every X row matches its value row in length.
      object[][] xp = new object[1][];
      object[][] xpv = new object[1][];
      object[][] xpa = new object[1][];
      object[][] xpj = new object[1][];
      object[][] yp = new object[1][];
      object[][] vp = new object[1][];
      object[][] accp = new object[1][];
      object[][] jerkp = new object[1][];
      object[][] ux = new object[1][];
      object[][] uxv = new object[1][];
      object[][] uxa = new object[1][];
      object[][] uxj = new object[1][];
      object[][] uy = new object[1][];
      object[][] uv = new object[1][];
      object[][] uacc = new object[1][];
      object[][] ujerk = new object[1][];
      ArrayList alis_x = new ArrayList();
      ArrayList alis_xv = new ArrayList();
      ArrayList alis_xa = new ArrayList();
      ArrayList alis_xj = new ArrayList();
      ArrayList alis_y = new ArrayList();
      ArrayList alis_v = new ArrayList();
      ArrayList alis_a = new ArrayList();
      ArrayList alis_j = new ArrayList();
      ArrayList alis_unx = new ArrayList();
      ArrayList alis_unxv = new ArrayList();
      ArrayList alis_unxa = new ArrayList();
      ArrayList alis_unxj = new ArrayList();
      ArrayList alis_uny = new ArrayList();
      ArrayList alis_unv = new ArrayList();
      ArrayList alis_una = new ArrayList();
      ArrayList alis_unj = new ArrayList();
      // seg_compeleted counts the segments whose IsCompeleted is false, and seg_noncompeleted
      // holds them; NumberOfSegments - seg_compeleted is therefore the number of completed
      // segments, the divisor of the sampling grid below. Each cast to IGMCAMSegment throws
      // InvalidCastException for a segment of another type.
      int seg_compeleted = 0;
      ArrayList seg_noncompeleted = new ArrayList();
      for (int n = 0; n < camObject.NumberOfSegments; ++n)
        if (!((IGMCAMSegment)camObject.GetSegment(n)).IsCompeleted)
        {
          ++seg_compeleted;                    
          seg_noncompeleted.Add(((IGMCAMSegment)camObject.GetSegment(n)));
        }
  
      // Points that are the start or end of a segment whose IsCompeleted is false are left out of
      // both point sets, so no marker is drawn for them.
      int nCAM = camObject.NumberOfPoints;
      bool b1 = false;

      for (int m = 0; m < nCAM; m++)
      {
        ICAMPoint camPoint = camObject.GetPoint(m);
        foreach (IGMCAMSegment camSeg in seg_noncompeleted)
        {
          // A point is tested against both ends of each such segment; the first match is enough to
          // skip it.
          if (camPoint.Equals(camSeg.StartPoint) || camPoint.Equals(camSeg.EndPoint))
          {
            b1 = true;
            break;
          }
        }
        // b1 is reset before continue so the next point starts unmatched.
        if (b1)
        {
          b1 = false;
          continue;
        }

        // Each quantity is split on its own: a point with editable Y but fixed V lands in the
        // editable position set and in the non-editable velocity set. Every remaining point must
        // be an ICAMPoint2, since the cast throws InvalidCastException otherwise.
        if (((ICAMPoint2)camPoint).IsYEditable)
        {
          alis_y.Add(camPoint.Y);
          alis_x.Add(camPoint.X);
        }
        else
        {
          alis_uny.Add(camPoint.Y);
          alis_unx.Add(camPoint.X);
        }

        if (((ICAMPoint2)camPoint).IsVEditable)
        {
          alis_v.Add(camPoint.V);
          alis_xv.Add(camPoint.X);
        }
        else
        { 
          alis_unv.Add(camPoint.V);
          alis_unxv.Add(camPoint.X);
        }

        if (((ICAMPoint2)camPoint).IsAEditable)
        {
          alis_a.Add(camPoint.A);
          alis_xa.Add(camPoint.X);
        }
        else
        {
          alis_una.Add(camPoint.A);
          alis_unxa.Add(camPoint.X);
        }

        if (((ICAMPoint2)camPoint).IsJEditable)
        {
          alis_j.Add(camPoint.J);
          alis_xj.Add(camPoint.X);
        }
        else
        {
          alis_unj.Add(camPoint.J);
          alis_unxj.Add(camPoint.X);
        }
      }
      // X and value rows were filled together, so xp[0] and yp[0] have equal length, and the same
      // holds for every other X/value pair.
      xp[0] = alis_x.ToArray();
      xpv[0] = alis_xv.ToArray();
      xpa[0] = alis_xa.ToArray();
      xpj[0] = alis_xj.ToArray();

      yp[0] = alis_y.ToArray();
      vp[0] = alis_v.ToArray();
      accp[0] = alis_a.ToArray();
      jerkp[0] = alis_j.ToArray();

      ux[0] = alis_unx.ToArray();
      uxv[0] = alis_unxv.ToArray();
      uxa[0] = alis_unxa.ToArray();
      uxj[0] = alis_unxj.ToArray();

      uy[0] = alis_uny.ToArray();
      uv[0] = alis_unv.ToArray();
      uacc[0] = alis_una.ToArray();
      ujerk[0] = alis_unj.ToArray();

      #endregion

      #region FillData
      // One entry per completed segment is appended to each list, in segment order; the poDat
      // arrays below index them from 0 to the completed count minus one.
      ArrayList alis_pox = new ArrayList(), alis_poy = new ArrayList(),
          alis_pov = new ArrayList(), alis_poa = new ArrayList(), alis_poj = new ArrayList();

      // q is the highlight row currently being filled; it advances only after the current segment
      // filled a non-empty row, and it stops at nmax - 1.
      int q = 0;
      for (int num = segCount; num < camObject.NumberOfSegments; ++num)
      {
        // Segments whose IsCompeleted is false contribute no curve samples at all.
        if (!((IGMCAMSegment)camObject.GetSegment(num)).IsCompeleted)
          continue;
        // A selected completed segment gets highlight rows of the same length as its curve rows:
        // _iNumberOfGridPoints divided, in integer division, by the number of completed segments.
        if (_editor.Selection is System.Collections.ArrayList)
        {

          ArrayList alist = (ArrayList)_editor.Selection;
          foreach (object value in alist)
          {
            if (value is ICAMSegment && ((ICAMSegment)value).Equals((IGMCAMSegment)camObject.GetSegment(num)))
            {
              xs[q] = new object[(_iNumberOfGridPoints /
                                 (camObject.NumberOfSegments - seg_compeleted))];
              ys[q] = new object[(_iNumberOfGridPoints /
                                  (camObject.NumberOfSegments - seg_compeleted))];
              vs[q] = new object[(_iNumberOfGridPoints /
                                  (camObject.NumberOfSegments - seg_compeleted))];
              accs[q] = new object[(_iNumberOfGridPoints /
                                   (camObject.NumberOfSegments - seg_compeleted))];
              jerks[q] = new object[(_iNumberOfGridPoints /
                                     (camObject.NumberOfSegments - seg_compeleted))];
              break;
            }
          }

        }
        // deltaX spreads the grid over the completed segments: e.g. _iNumberOfGridPoints 100 with
        // 3 completed segments gives 33 samples per segment and deltaX equal to 3% of the
        // segment's X span. Samples 1 to 31 then sit at StartPoint.X + s * deltaX, and sample 32
        // is taken from EndPoint.
        double deltaX = (camObject.GetSegment(num).EndPoint.X -
                         camObject.GetSegment(num).StartPoint.X) /
                        (double)_iNumberOfGridPoints *
                        (double)(camObject.NumberOfSegments - seg_compeleted);

        double dDelta = camObject.GetSegment(num).StartPoint.X;

        // Row contents in order: panh holds X, vanh Y (position), aanh V, janh A and yanh J; the
        // list appends at the end of the loop keep that order, so poDatyg ends up with Y and
        // poDatjerkg with J.
        object[][] panh = new object[1][];
        object[][] vanh = new object[1][];
        object[][] aanh = new object[1][];
        object[][] janh = new object[1][];
        object[][] yanh = new object[1][];
        panh[0] = new object[(_iNumberOfGridPoints /
                              (camObject.NumberOfSegments - seg_compeleted))];
        vanh[0] = new object[(_iNumberOfGridPoints /
                              (camObject.NumberOfSegments - seg_compeleted))];
        aanh[0] = new object[(_iNumberOfGridPoints /
                              (camObject.NumberOfSegments - seg_compeleted))];
        janh[0] = new object[(_iNumberOfGridPoints /
                              (camObject.NumberOfSegments - seg_compeleted))];
        yanh[0] = new object[(_iNumberOfGridPoints /
                              (camObject.NumberOfSegments - seg_compeleted))];
        // With a per-segment count of 1 only the seg == 0 branch runs, so the row holds just the
        // start point; with a count of 0 the rows stay empty.
        for (int seg = 0; seg <
                          (_iNumberOfGridPoints / (camObject.NumberOfSegments - seg_compeleted));
             ++seg)
        {
          // First and last samples are copied from the stored start and end points rather than
          // computed, so the curve meets them exactly; dDelta still advances here to keep the
          // interior spacing.
          if (seg == 0)
          {
            panh[0][seg] = camObject.GetSegment(num).StartPoint.X;
            vanh[0][seg] = camObject.GetSegment(num).StartPoint.Y;
            aanh[0][seg] = camObject.GetSegment(num).StartPoint.V;
            janh[0][seg] = camObject.GetSegment(num).StartPoint.A;
            yanh[0][seg] = camObject.GetSegment(num).StartPoint.J;

            // The highlight row gets the same sample as the curve row, so it traces the selected
            // segment exactly.
            if (_editor.Selection is System.Collections.ArrayList)
            {
              ArrayList alist = (ArrayList)_editor.Selection;
              foreach (object value1 in alist)
              {
                if (value1 is ICAMSegment && ((ICAMSegment)value1).Equals((IGMCAMSegment)camObject.GetSegment(num)))
                {
                  xs[q][seg] = camObject.GetSegment(num).StartPoint.X;
                  ys[q][seg] = camObject.GetSegment(num).StartPoint.Y;
                  vs[q][seg] = camObject.GetSegment(num).StartPoint.V;
                  accs[q][seg] = camObject.GetSegment(num).StartPoint.A;
                  jerks[q][seg] = camObject.GetSegment(num).StartPoint.J;
                  break;
                }
              }
            }
            dDelta += deltaX;
          }
          else if (seg == (_iNumberOfGridPoints /
                           (camObject.NumberOfSegments - seg_compeleted) - 1))
          {
            panh[0][seg] = camObject.GetSegment(num).EndPoint.X;
            vanh[0][seg] = camObject.GetSegment(num).EndPoint.Y;
            aanh[0][seg] = camObject.GetSegment(num).EndPoint.V;
            janh[0][seg] = camObject.GetSegment(num).EndPoint.A;
            yanh[0][seg] = camObject.GetSegment(num).EndPoint.J;

            if (_editor.Selection is System.Collections.ArrayList)
            {
              ArrayList alist = (ArrayList)_editor.Selection;
              foreach (object value1 in alist)
              {
                if (value1 is ICAMSegment && ((ICAMSegment)value1).Equals((IGMCAMSegment)camObject.GetSegment(num)))
                {
                  xs[q][seg] = camObject.GetSegment(num).EndPoint.X;
                  ys[q][seg] = camObject.GetSegment(num).EndPoint.Y;
                  vs[q][seg] = camObject.GetSegment(num).EndPoint.V;
                  accs[q][seg] = camObject.GetSegment(num).EndPoint.A;
                  jerks[q][seg] = camObject.GetSegment(num).EndPoint.J;
                  break;
                }
              }
            }
            dDelta += deltaX;
          }
          else
          {
            // Interior samples are computed by the CAM object at dDelta, one Calc method per
            // quantity.
            panh[0][seg] = dDelta;
            vanh[0][seg] = camObject.CalcSlaveValue(dDelta);
            aanh[0][seg] = camObject.CalcVelValue(dDelta);
            janh[0][seg] = camObject.CalcAccValue(dDelta);
            yanh[0][seg] = camObject.CalcJerkValue(dDelta);
            if (_editor.Selection is System.Collections.ArrayList)
            {
              ArrayList alist = (ArrayList)_editor.Selection;
              foreach (object value1 in alist)
              {
                if (value1 is ICAMSegment && ((ICAMSegment)value1).Equals((IGMCAMSegment)camObject.GetSegment(num)))
                {
                  xs[q][seg] = dDelta;
                  ys[q][seg] = camObject.CalcSlaveValue(dDelta);
                  vs[q][seg] = camObject.CalcVelValue(dDelta);
                  accs[q][seg] = camObject.CalcAccValue(dDelta);
                  jerks[q][seg] = camObject.CalcJerkValue(dDelta);
                  break;
                }
              }
            }
            dDelta += deltaX;
          }
        }
        alis_pox.Add(panh);
        alis_poy.Add(vanh);
        alis_pov.Add(aanh);
        alis_poa.Add(janh);
        alis_poj.Add(yanh);

        // xs[q] is non-null and non-empty only after a highlight row was allocated, so unselected
        // segments leave q unchanged; with nmax 1, q stays 0.
        if (xs[q]!=null && xs[q].Length != 0)
          q = (q >= nmax - 1) ? q : (q + 1);
      }
      if (_plPosition.GetGraph("PointGraph2") == null)
      {
        _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass
        {
          PPen = new Pen(Color.Black, 1f),
          NType = 6,
          StTypeName = "PointGraph2"
        });
        _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass
        {
          PPen = new Pen(Color.Blue, 1f),
          NType = 6,
          StTypeName = "PointGraph2"
        });
        _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass
        {
          PPen = new Pen(Color.Green, 1f),
          NType = 6,
          StTypeName = "PointGraph2"
        });
        _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass
        {
          PPen = new Pen(Color.Orange, 1f),
          NType = 6,
          StTypeName = "PointGraph2"
        });
      }
      // One row per completed segment; each row is then replaced by that segment's sampled row
      // from the lists, so row i3 is the i3-th completed segment in segment order. With no
      // completed segments these arrays are empty, the loop does not run and no division by zero
      // is reached.
      object[][] poDatxg = new object[camObject.NumberOfSegments - seg_compeleted][];
      object[][] poDatyg = new object[camObject.NumberOfSegments - seg_compeleted][];
      object[][] poDatvg = new object[camObject.NumberOfSegments - seg_compeleted][];
      object[][] poDataccg = new object[camObject.NumberOfSegments - seg_compeleted][];
      object[][] poDatjerkg = new object[camObject.NumberOfSegments - seg_compeleted][];
      for (int i3 = 0; i3 < camObject.NumberOfSegments - seg_compeleted; ++i3)
      {
        poDatxg[i3] = new object[_iNumberOfGridPoints /
                                  (camObject.NumberOfSegments - seg_compeleted)];
        poDatyg[i3] = new object[_iNumberOfGridPoints /
                                  (camObject.NumberOfSegments - seg_compeleted)];
        poDatvg[i3] = new object[_iNumberOfGridPoints /
                                 (camObject.NumberOfSegments - seg_compeleted)];
        poDataccg[i3] = new object[_iNumberOfGridPoints /
                                   (camObject.NumberOfSegments - seg_compeleted)];
        poDatjerkg[i3] = new object[_iNumberOfGridPoints /
                                    (camObject.NumberOfSegments - seg_compeleted)];
        poDatxg[i3] = ((object[][])alis_pox[i3])[0];
        poDatyg[i3] = ((object[][])alis_poy[i3])[0];
        poDatvg[i3] = ((object[][])alis_pov[i3])[0];
        poDataccg[i3] = ((object[][])alis_poa[i3])[0];
        poDatjerkg[i3] = ((object[][])alis_poj[i3])[0];
      }

      // LineGraph layers, with no NType set, draw the continuous curves; all four plots share the
      // X rows in poDatxg and take their Y, V, A or J rows.
      if (_plPosition.GetGraph("LineGraph") == null)
      {
        _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass
        {
          PPen = new Pen(Color.Black, 1f),
          StTypeName = "LineGraph"
        });
        _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass
        {
          PPen = new Pen(Color.Blue, 1f),
          StTypeName = "LineGraph"
        });
        _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass
        {
          PPen = new Pen(Color.Green, 1f),
          StTypeName = "LineGraph"
        });
        _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass
        {
          PPen = new Pen(Color.Orange, 1f),
          StTypeName = "LineGraph"
        });
      }
      ((LineGraph)_plPosition.GetGraph("LineGraph")).FillData(poDatxg,poDatyg,_plPosition);
      ((LineGraph)_plVelocity.GetGraph("LineGraph")).FillData(poDatxg,poDatvg,_plVelocity);
      ((LineGraph)_plAcceleration.GetGraph("LineGraph")).FillData(poDatxg,poDataccg,_plAcceleration);
      ((LineGraph)_plJerk.GetGraph("LineGraph")).FillData(poDatxg,poDatjerkg,_plJerk);
      // Clearing only empties the lists; the row arrays already held by the poDat arrays are left
      // as they are.
      alis_pox.Clear();
      alis_poy.Clear();
      alis_pov.Clear();
      alis_poa.Clear();
      alis_poj.Clear();

      #endregion

      // Tappet markers are drawn on the position plot only.
      if (count > 0)
        ((LineGraph) _plPosition.GetGraph("TappetGraph")).FillData(xtappet, ytappet, _plPosition);

      // A multi-selection, or an ICAMPoint that is not an ICAMPoint2, draws the highlight lines
      // and the Selected* point layers; a single ICAMPoint2 gets its own point layers; with no
      // selection only the FixedPointGraph and UnFixedPointGraph layers are drawn.
      if (_editor.Selection != null)
      {
        if (_editor.Selection is System.Collections.ArrayList ||
            _editor.Selection is ICAMPoint && !(_editor.Selection is ICAMPoint2))
        {

          ((LineGraph)_plPosition.GetGraph("SolidLineGraph")).FillData(xs, ys, _plPosition);
          ((LineGraph)_plVelocity.GetGraph("SolidLineGraph")).FillData(xs, vs, _plVelocity);
          ((LineGraph)_plAcceleration.GetGraph("SolidLineGraph")).FillData(xs, accs, _plAcceleration);
          ((LineGraph)_plJerk.GetGraph("SolidLineGraph")).FillData(xs, jerks, _plJerk);

          // Non-editable points go to NType 8 layers and editable points to NType 6 layers, here
          // under the Selected* names.
          if (_plPosition.GetGraph("SelectedFixedPointGraph") == null)
          {
            _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Black, 1f),
              NType = 8,
              StTypeName = "SelectedFixedPointGraph"
            });
            _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Blue, 1f),
              NType = 8,
              StTypeName = "SelectedFixedPointGraph"
            });
            _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Green, 1f),
              NType = 8,
              StTypeName = "SelectedFixedPointGraph"
            });
            _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Orange, 1f),
              NType = 8,
              StTypeName = "SelectedFixedPointGraph"
            });

          }

          if (_plPosition.GetGraph("SelectedPointGraph") == null)
          {
            _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Black, 1f),
              NType = 6,
              StTypeName = "SelectedPointGraph"
            });
            _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Blue, 1f),
              NType = 6,
              StTypeName = "SelectedPointGraph"
            });
            _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Green, 1f),
              NType = 6,
              StTypeName = "SelectedPointGraph"
            });
            _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Orange, 1f),
              NType = 6,
              StTypeName = "SelectedPointGraph"
            });

          }

          ((LineGraph)_plPosition.GetGraph("SelectedPointGraph")).FillData(xp, yp, _plPosition);
          ((LineGraph)_plVelocity.GetGraph("SelectedPointGraph")).FillData(xpv, vp, _plVelocity);
          ((LineGraph)_plAcceleration.GetGraph("SelectedPointGraph")).FillData(xpa, accp, _plAcceleration);
          ((LineGraph)_plJerk.GetGraph("SelectedPointGraph")).FillData(xpj, jerkp, _plJerk);

          ((LineGraph)_plPosition.GetGraph("SelectedFixedPointGraph")).FillData(ux, uy, _plPosition);
          ((LineGraph)_plVelocity.GetGraph("SelectedFixedPointGraph")).FillData(uxv, uv, _plVelocity);
          ((LineGraph)_plAcceleration.GetGraph("SelectedFixedPointGraph")).FillData(uxa, uacc, _plAcceleration);
          ((LineGraph)_plJerk.GetGraph("SelectedFixedPointGraph")).FillData(uxj, ujerk, _plJerk);

        }
        else if (_editor.Selection is ICAMPoint2)
        {
          // Both slots of each two-slot row take the same value, so each highlight is a single
          // point written twice.
          ICAMPoint2 camPoint = (ICAMPoint2)_editor.Selection;
          xs[0][1] = xs[0][0] = camPoint.X;
          ys[0][1] = ys[0][0] = camPoint.Y;
          vs[0][1] = vs[0][0] = camPoint.V;
          accs[0][1] = accs[0][0] = camPoint.A;
          jerks[0][1] = jerks[0][0] = camPoint.J;


          if (_plPosition.GetGraph("SelectedPointGraph") == null)
          {
            _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Black, 1f),
              NType = 6,
              StTypeName = "SelectedPointGraph"
            });
            _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Blue, 1f),
              NType = 6,
              StTypeName = "SelectedPointGraph"
            });
            _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Green, 1f),
              NType = 6,
              StTypeName = "SelectedPointGraph"
            });
            _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Orange, 1f),
              NType = 6,
              StTypeName = "SelectedPointGraph"
            });
          }
          // A quantity's highlight is drawn only when the point is editable for that quantity; a
          // fixed quantity gets no highlight on its plot.
          if (camPoint.IsYEditable)
            ((LineGraph)_plPosition.GetGraph("SelectedPointGraph")).FillData(xs, ys, _plPosition);
          if (camPoint.IsVEditable)
            ((LineGraph)_plVelocity.GetGraph("SelectedPointGraph")).FillData(xs , vs , _plVelocity);
          if (camPoint.IsAEditable)
            ((LineGraph)_plAcceleration.GetGraph("SelectedPointGraph")).FillData(xs , accs , _plAcceleration);
          if (camPoint.IsJEditable)
            ((LineGraph)_plJerk.GetGraph("SelectedPointGraph")).FillData(xs , jerks , _plJerk);
          // FixedPointGraph (NType 8) shows the non-editable points and UnFixedPointGraph (NType
          // 6) the editable ones; the selected point appears in these sets too unless it ends an
          // unfinished segment.
          if (_plPosition.GetGraph("FixedPointGraph") == null)
          {
            _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Black, 1f),
              NType = 8,
              StTypeName = "FixedPointGraph"
            });
            _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Blue, 1f),
              NType = 8,
              StTypeName = "FixedPointGraph"
            });
            _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Green, 1f),
              NType = 8,
              StTypeName = "FixedPointGraph"
            });
            _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Orange, 1f),
              NType = 8,
              StTypeName = "FixedPointGraph"
            });
          }

          if (_plPosition.GetGraph("UnFixedPointGraph") == null)
          {
            _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Black, 1f),
              NType = 6,
              StTypeName = "UnFixedPointGraph"
            });
            _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Blue, 1f),
              NType = 6,
              StTypeName = "UnFixedPointGraph"
            });
            _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Green, 1f),
              NType = 6,
              StTypeName = "UnFixedPointGraph"
            });
            _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass
            {
              PPen = new Pen(Color.Orange, 1f),
              NType = 6,
              StTypeName = "UnFixedPointGraph"
            });

          }

          ((LineGraph)_plPosition.GetGraph("UnFixedPointGraph")).FillData(xp, yp, _plPosition);
          ((LineGraph)_plVelocity.GetGraph("UnFixedPointGraph")).FillData(xpv, vp, _plVelocity);
          ((LineGraph)_plAcceleration.GetGraph("UnFixedPointGraph")).FillData(xpa, accp, _plAcceleration);
          ((LineGraph)_plJerk.GetGraph("UnFixedPointGraph")).FillData(xpj, jerkp, _plJerk);
 
          ((LineGraph)_plPosition.GetGraph("FixedPointGraph")).FillData(ux, uy, _plPosition);
          ((LineGraph)_plVelocity.GetGraph("FixedPointGraph")).FillData(uxv, uv, _plVelocity);
          ((LineGraph)_plAcceleration.GetGraph("FixedPointGraph")).FillData(uxa, uacc, _plAcceleration);
          ((LineGraph)_plJerk.GetGraph("FixedPointGraph")).FillData(uxj, ujerk, _plJerk);
        }
      }
      else
      {
        // Without a selection only the editable and non-editable point markers are drawn over the
        // curves and tappets.
        if (_plPosition.GetGraph("FixedPointGraph") == null)
        {
          _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass
          {
            PPen = new Pen(Color.Black, 1f),
            NType = 8,
            StTypeName = "FixedPointGraph"
          });
          _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass
          {
            PPen = new Pen(Color.Blue, 1f),
            NType = 8,
            StTypeName = "FixedPointGraph"
          });
          _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass
          {
            PPen = new Pen(Color.Green, 1f),
            NType = 8,
            StTypeName = "FixedPointGraph"
          });
          _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass
          {
            PPen = new Pen(Color.Orange, 1f),
            NType = 8,
            StTypeName = "FixedPointGraph"
          });
        }

        if (_plPosition.GetGraph("UnFixedPointGraph") == null)
        {
          _plPosition.AddGraph(_plPosition.GetAxis(0), new GraphTypeConfigClass
          {
            PPen = new Pen(Color.Black, 1f),
            NType = 6,
            StTypeName = "UnFixedPointGraph"
          });
          _plVelocity.AddGraph(_plVelocity.GetAxis(0), new GraphTypeConfigClass
          {
            PPen = new Pen(Color.Blue, 1f),
            NType = 6,
            StTypeName = "UnFixedPointGraph"
          });
          _plAcceleration.AddGraph(_plAcceleration.GetAxis(0), new GraphTypeConfigClass
          {
            PPen = new Pen(Color.Green, 1f),
            NType = 6,
            StTypeName = "UnFixedPointGraph"
          });
          _plJerk.AddGraph(_plJerk.GetAxis(0), new GraphTypeConfigClass
          {
            PPen = new Pen(Color.Orange, 1f),
            NType = 6,
            StTypeName = "UnFixedPointGraph"
          });

        }



        ((LineGraph)_plPosition.GetGraph("UnFixedPointGraph")).FillData(xp, yp, _plPosition);
        ((LineGraph)_plVelocity.GetGraph("UnFixedPointGraph")).FillData(xpv, vp, _plVelocity);
        ((LineGraph)_plAcceleration.GetGraph("UnFixedPointGraph")).FillData(xpa, accp, _plAcceleration);
        ((LineGraph)_plJerk.GetGraph("UnFixedPointGraph")).FillData(xpj, jerkp, _plJerk);


        ((LineGraph)_plPosition.GetGraph("FixedPointGraph")).FillData(ux, uy, _plPosition);
        ((LineGraph)_plVelocity.GetGraph("FixedPointGraph")).FillData(uxv, uv, _plVelocity);
        ((LineGraph)_plAcceleration.GetGraph("FixedPointGraph")).FillData(uxa, uacc, _plAcceleration);
        ((LineGraph)_plJerk.GetGraph("FixedPointGraph")).FillData(uxj, ujerk, _plJerk);
      }
    }
    #endregion

  }
}
