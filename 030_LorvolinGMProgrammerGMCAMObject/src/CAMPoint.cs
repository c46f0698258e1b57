using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    /// <summary>
    /// A point of a GM cam: the standard cam point with the flags of the GM editor: which values
    /// follow automatically from the neighbours, whether X and Y have been entered, and which end
    /// of its segment the point is.
    /// </summary>
    [TypeGuid("{6E0B2D4A-3C71-4F8E-9A55-2B7D1C0E8F43}"), StorageVersion("1.0.0.0")]
    public class CAMPoint : _3S.ElreVia.CAMObject.CAMPoint, IGMCAMPoint
    {
        [DefaultSerialization("IsYautomatic"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private bool _bYautomatic;
        [DefaultSerialization("IsVautomatic"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private bool _bVautomatic = true;
        [DefaultSerialization("IsAautomatic"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private bool _bAautomatic = true;
        [DefaultSerialization("IsJautomatic"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private bool _bJautomatic = true;
        [DefaultSerialization("IsXCompleted"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private bool _bXCompleted = true;
        [DefaultSerialization("IsYCompleted"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private bool _bYCompleted = true;
        [DefaultSerialization("PointTypeOfSegment"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private PointTypeOfSegment _pointType = PointTypeOfSegment.Unknown;

        public CAMPoint()
        {
        }

        /// <summary>
        /// A point with given values; X and Y count as entered, V, A and J as automatic.
        /// </summary>
        public CAMPoint(double X, double Y, double V, double A, double J)
            : base(X, Y, V, A, J)
        {
        }

        public bool IsYautomatic
        {
            get { return _bYautomatic; }
            set { _bYautomatic = value; }
        }

        public bool IsVautomatic
        {
            get { return _bVautomatic; }
            set { _bVautomatic = value; }
        }

        public bool IsAautomatic
        {
            get { return _bAautomatic; }
            set { _bAautomatic = value; }
        }

        public bool IsJautomatic
        {
            get { return _bJautomatic; }
            set { _bJautomatic = value; }
        }

        public bool IsXCompleted
        {
            get { return _bXCompleted; }
            set { _bXCompleted = value; }
        }

        public bool IsYCompleted
        {
            get { return _bYCompleted; }
            set { _bYCompleted = value; }
        }

        public PointTypeOfSegment PointTypeOfSegment
        {
            get { return _pointType; }
            set { _pointType = value; }
        }

        /// <summary>
        /// The copy keeps every value and flag.
        /// </summary>
        public override object Clone()
        {
            CAMPoint cp = (CAMPoint)MemberwiseClone();
            cp.AfterClone();
            return cp;
        }
    }
}
