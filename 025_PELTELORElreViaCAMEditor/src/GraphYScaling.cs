using System;
using System.Linq;

namespace _3S.ElreVia.CAMEditor
{
    /// <summary>
    /// Keeps the y range of a graph. In display mode each update recomputes a rounded range from
    /// the data. In edit mode the range only grows, and it grows so that the value under the
    /// pointer keeps its screen position.
    /// </summary>
    public class GraphYScaling
    {
        /// <summary>
        /// Share of the visible height at the top and at the bottom. While the pointer is inside
        /// either band, the range grows a little more on every update.
        /// </summary>
        const double MOVE_SCALE_ZONE_HEIGHT = 0.05;

        double _minValue = -1;
        double _maxValue = 1;

        bool _editMode = false;
        double _currentY;

        bool _inMoveScaleZone = false;
        DateTime _timeEnteredMoveScaleZone;
        double _moveScaleDelta;

        public GraphYScaling()
        {
        }

        public void SetEditMode()
        {
            _editMode = true;

            // Clears the zone state so the growth timer restarts the next time a band is entered.
            LeftMoveScaleZone();
        }

        public void SetDisplayMode()
        {
            _editMode = false;
        }

        public void GetScaling(out double minValue, out double maxValue)
        {
            minValue = _minValue;
            maxValue = _maxValue;
        }

        public void UpdateScaling(double min, double max)
        {
            if (_editMode)
                UpdateEditScaling(min, max);
            else
                UpdateDisplayScaling(min, max, out _minValue, out _maxValue);
        }

        public void UpdateDynamicY(double y)
        {
            _currentY = y;
        }

        private void UpdateEditScaling(double min, double max)
        {
            // Pointer position as a 0..1 share of the current range, clamped. E.g. range -1..1 and
            // y = 0.5 give 0.75.
            double yFraction = Math.Max(0.0, Math.Min(1.0, (_currentY - _minValue) / (_maxValue - _minValue)));
            // Zero is always kept inside the range.
            double minNew = Math.Min(min, 0.0);
            double maxNew = Math.Max(max, 0.0);

            if (yFraction > 1.0 - MOVE_SCALE_ZONE_HEIGHT)
            {
                InMoveScaleZone();

                _maxValue += GetAdditionalScale();
                _minValue = Math.Min(minNew, _minValue);
            }
            else if (yFraction < MOVE_SCALE_ZONE_HEIGHT)
            {
                InMoveScaleZone();

                _minValue -= GetAdditionalScale();
                _maxValue = Math.Max(maxNew, _maxValue);
            }
            else
            {
                LeftMoveScaleZone();

                if ((maxNew > _maxValue))
                {
                    // Keeps y at the same share when max becomes maxNew: min = (y - f*maxNew)/(1 -
                    // f). E.g. f = 0.5, y = 0, maxNew = 2 give -2. Here f lies between 0.05 and
                    // 0.95, so the divisor is never zero.
                    double newMin = ComputeNewMin(maxNew, _currentY, yFraction);
                    // Applied only if the result also covers the data and does not narrow the
                    // range. Otherwise the range stays as it is.
                    if ((newMin <= minNew) && (newMin <= _minValue))
                    {
                        _minValue = newMin;
                        _maxValue = maxNew;
                    }
                }
                else if ((minNew < _minValue))
                {
                    double newMax = ComputeNewMax(minNew, _currentY, yFraction);
                    if ((newMax >= maxNew) && (newMax >= _maxValue))
                    {
                        _minValue = minNew;
                        _maxValue = newMax;
                    }
                }
            }
        }

        private double EvalAdditionalScaleFunction(double time, double delta)
        {
            // At t = 0 the growth is zero. At t = 9 it is 1% of the range captured on entry. E.g.
            // delta 2 gives 0.02 per update.
            return 0.01 * Math.Log10(1 + time) * delta;
        }

        private void InMoveScaleZone()
        {
            if (!_inMoveScaleZone)
            {
                _inMoveScaleZone = true;
                // Captured once on entry, so the growth rate does not compound as the range
                // widens.
                _moveScaleDelta = _maxValue - _minValue;
                _timeEnteredMoveScaleZone = DateTime.Now;
            }
        }

        private double GetElapsedTimeInMoveScaleZone()
        {
            TimeSpan timeSpan = DateTime.Now - _timeEnteredMoveScaleZone;
            return timeSpan.TotalSeconds;
        }

        private double GetAdditionalScale()
        {
            return EvalAdditionalScaleFunction(GetElapsedTimeInMoveScaleZone(), _moveScaleDelta);
        }

        private void LeftMoveScaleZone()
        {
            _inMoveScaleZone = false;
        }

        private double ComputeNewMin(double maxNew, double y, double yFraction)
        {
            return ((maxNew) - y / yFraction) / (1.0 - 1.0 / yFraction);
        }

        private double ComputeNewMax(double minNew, double y, double yFraction)
        {
            // max = min + (y - min)/f. E.g. min -2, y 0, f 0.5 give 2.
            return (y - minNew) / yFraction + minNew;
        }

        private void UpdateDisplayScaling(double min, double max, out double dMin, out double dMax)
        {
            // E.g. min 0, max 37: range 37, div 10, max*1.05 = 38.85, so the result is 0..40.
            // Equal values give ±1 around them and are then widened to include zero.
            var range = max - min;

            //set new coordinate system for actual y-values
            if (range == 0)
            {
                dMin = min-1;
                dMax = max+1;
            }
            else
            {
                // round up every existing value, but under most circumstances it's actually "the same value" which we need.
                // this value is used later to define dMin and dMax
                const double compareValue = 1.05;
                double maximum = (max * compareValue);
                double minimum = min * compareValue;

                //with this calculation the rounds will always work
                double log = Math.Floor(Math.Log10(range));
                // Bounds snap to the largest power of ten not above the range.
                double div = Math.Pow(10, log);

                //actual rounding midnight -> d = 0 (even if there is a smaller number that we want to see: range=max-min)
                //round down to be able to show the lowest number
                dMin = Math.Floor(minimum / div) * div;

                //actual rounding midnight -> d = 0
                //round up to be able to show the highest number
                dMax = Math.Ceiling(maximum / div) * div;
            }

            //Override results above, when there is a rounding but still we want to show the midnight -> d = 0
            dMin = Math.Min(0, dMin);
            dMax = Math.Max(0, dMax);
        }
    }	
}
