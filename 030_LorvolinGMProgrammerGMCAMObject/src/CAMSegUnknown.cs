/*
 * Defines a placeholder segment of unknown type that never reports completion and has no curve:
 * every Y, V, A, J and S query returns 0, CalcParams and CalcMinMax both return false without
 * doing any work, and its editable code is 0.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    [TypeGuid("{70AEE697-086F-49CD-A0D0-5EBF8903BA32}")]
    [StorageVersion("1.0.0.0")]
    public class CAMSegUnknown : CAMStandardSegment
    {
        public CAMSegUnknown() { }

        public CAMSegUnknown(ICAMPoint cp0, ICAMPoint cp1)
        {
            this.SetPoints(cp0, cp1);
        }

        public override CAMSegmentType Type
        {
            get { return CAMSegmentType.campleSegmentTypeUnknown; }
        }


        #region Override _ICAMSegment
        /// <summary>
        /// Always false, so this segment never counts as completed.
        /// </summary>
        public override bool IsCompeleted
        {
            get { return false; }
        }

        public override bool DeterminesY
        {
            get { return false; }
        }

        public override bool DeterminesV
        {
            get { return false; }
        }

        public override bool DeterminesA
        {
            get { return false; }
        }

        /// <summary>
        /// Like the rotary knife and spline segments, it reports only jerk as determined.
        /// </summary>
        public override bool DeterminesJ
        {
            get { return true; }
        }
        #endregion

        #region Override - CAMSegment
        /// <summary>
        /// Nothing is calculated, so the min and max fields are not touched here.
        /// </summary>
        public override bool CalcParams()
        {
            return false;
        }

        public override bool CalcMinMax()
        {
            return false;
        }

        public override double GetYStandard(double t)
        {
            return 0d;
        }

        public override double GetVStandard(double t)
        {
            return 0d;
        }

        public override double GetAStandard(double t)
        {
            return 0d;
        }

        public override double GetJStandard(double t)
        {
            return 0d;
        }

        public override double GetSStandard(double t)
        {
            return 0d;
        }

        public override int GetCodeEditable()
        {
            return 0;
        }
        #endregion
    }
}
