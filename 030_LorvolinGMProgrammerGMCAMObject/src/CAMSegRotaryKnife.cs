/*
 * Holds the shared base for rotary knife cam segments. It fixes which motion values such a segment
 * determines, keeps a serialized list of profile numbers, and routes every calculation and profile
 * query to abstract sub-segment methods that a concrete knife type implements. CalcParams first
 * makes sure the end Y lies above the start Y. It then has the subclass read its profile list and
 * compute its sub-segment parameters, so the profile values must be in the list before CalcParams
 * runs. Equality needs both the base comparison and the subclass check to pass.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    [TypeGuid("{D9D8141A-C58D-4C85-83C4-C5F653F51A89}")]
    [StorageVersion("1.0.0.0")]
    public abstract class CAMSegRotaryKnife : CAMStandardSegment, Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegmentRotaryknife
    {
        #region Members - Serialized
        /// <summary>
        /// Profiles
        /// </summary>
        [DefaultSerialization("Profiles"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        protected List<double> profiles;
        #endregion

        #region CONSTRUCTORS       DUPLICATION
        public CAMSegRotaryKnife() : base (){ }

        /// <summary>
        /// Copies segmentType as well, so a copy of a derived knife keeps the derived label and not
        /// the field default.
        /// </summary>
        public CAMSegRotaryKnife(CAMSegRotaryKnife c) : base (c)
        {
            // Copies the list items into a new list, so the copy and the source do not share one
            // profile list.
            this.profiles = c.profiles == null ? null : new List<double>(c.profiles);

            this.segmentType = c.segmentType;
        }
        #endregion

        /// <summary>
        /// Sets only the two points and leaves profiles null.
        /// </summary>
        public CAMSegRotaryKnife(ICAMPoint cp0, ICAMPoint cp1)
        {
            this.SetPoints(cp0, cp1);
        }

        #region OVERRIDE - CAMSegment
        /// <summary>
        /// Of the four Determines flags, only DeterminesJ is true for rotary knife segments.
        /// </summary>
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

        public override bool DeterminesJ
        {
            get { return true; }
        }

        public override CAMSegmentType Type
        {
            get { return CAMSegmentType.campleSegmentTypeRotatingKnife; }
        }

        #region segmentType
        /// <summary>
        /// Member "segmentType"
        /// </summary>
        [DefaultSerialization("segmentType"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected string segmentType = "Rotary knife";

        /// <summary>
        /// Returns the label in segmentType. A subclass constructor may overwrite it, and it is
        /// serialized and copied with the segment.
        /// </summary>
        public override string SegmentType
        {
            get { return this.segmentType; }
        }
        #endregion       
	    #endregion

        #region UDP
        public List<double> Profiles
        {
            get { return this.profiles; }
            // A new list triggers UpdateParams only when the segment is already completed;
            // otherwise the values are first read at the next CalcParams through UpdateProifle.
            set
            {
                this.profiles = value;
                if (this.IsCompeleted)
                    this.UpdateParams();
            }
        }
        #endregion

        #region OVERRIDE - IGMCAMSegment
        public override int GetCodeEditable()
        {
            return Common.CODEROTARYKNIFE;
        }

        public override bool CalcParams()
        {
            // Forces a strictly rising segment: if the end Y is at or below the start Y, it
            // becomes start Y plus CEpsilon, so a start of 5 and an end of 5 gives an end of 5 +
            // CEpsilon.
            if (cp1.Y <= cp0.Y)
            {
                cp1.Y = cp0.Y + CEpsilon;
            }

            // The profile has to be loaded into the subclass fields before the sub-segment
            // calculation uses them.
            this.UpdateProifle();
            this.CalcSubsegParams();
            // Returns false whatever the sub-segment calculation reports.
            return false;
        }

        public override bool CalcMinMax()
        {
            // Returns true regardless of what CalcSubsegMinMax reports.
            this.CalcSubsegMinMax();
            return true;
        }

        /// <summary>
        /// Each Get*Standard method passes the normalized parameter t unchanged to the matching
        /// subclass sub-segment method.
        /// </summary>
        public override double GetYStandard(double t)
        {
            return this.GetYSubseg(t);
        }

        public override double GetVStandard(double t)
        {
           return this.GetVSubseg(t);
        }

        public override double GetAStandard(double t)
        {
            return this.GetASubseg(t);
        }

        public override double GetJStandard(double t)
        {
            return this.GetJSubseg(t);
        }

        public override double GetSStandard(double t)
        {
            return this.GetSSubseg(t);
        }
        #endregion

        #region OVERRIDE - Objects
        /// <summary>
        /// Für gleichheit von Segmenten.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Rejects any object that is not a rotary knife, then requires base equality before
            // asking the subclass to compare its own data.
            if (false == (obj is CAMSegRotaryKnife))
                return false;
            CAMSegRotaryKnife cl = (CAMSegRotaryKnife)obj;
            if (false == base.Equals(obj))
                return false;
            return this.EqualsSub(obj);
        }

        /// <summary>
        /// Hashes by the base only, so subclass data never changes the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region Abstract
        /// <summary>
        /// Subclasses copy the profiles list into their own parameter fields here; CalcParams calls
        /// this before CalcSubsegParams.
        /// </summary>
        public abstract void UpdateProifle();

        public abstract bool CalcSubsegParams();

        public abstract bool CalcSubsegMinMax();

        public abstract double GetYSubseg(double t);

        public abstract double GetVSubseg(double t);

        public abstract double GetASubseg(double t);

        public abstract double GetJSubseg(double t);

        public abstract double GetSSubseg(double t);


        public abstract bool EqualsSub(object obj);
        #endregion
    }
}
