using System;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// CAMObject property for project settings dialog
    /// </summary>
    [TypeGuid("{93A11FEF-B03D-42c0-9D96-0FA7E7E17D3F}")]
    [StorageVersion("3.3.0.0")]
    public class CAMProperty : GenericObject2, ICAMProperty2
    {
        #region Storage

        /// <summary>
        /// Stored as a plain int rather than the enum so the serialized value stays an integer; the
        /// CompileType property casts it both ways without range checks.
        /// </summary>
        [DefaultSerialization("CompileType")]
        [DefaultDuplication(DuplicationMethod.None)]
        [StorageVersion("3.3.0.0")]
        protected int _CompileType;

        /// <summary>
        /// Serialized under the key "NumberElements" although the field is named _Points; renaming
        /// the key would stop older projects from loading this value.
        /// </summary>
        [DefaultSerialization("NumberElements")]
        [DefaultDuplication(DuplicationMethod.None)]
        [StorageVersion("3.3.0.0")]
        protected int _Points;

        #endregion Storage

        #region constructor

        public CAMProperty()
        : base()
        {
            // Defaults apply only to a new object; when a stored project is loaded, the serialized
            // values replace them.
            _CompileType = 5;
            // Default of 256 interpolation points per cam; the setter accepts any int, including
            // zero or negative values.
            _Points = 256;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Static Property Guid returns the Guid of the CAMObject property object
        /// </summary>
        /// <value>Guid class defined object</value>
        public new static Guid Guid
        {
            // Reads the TypeGuid attribute on this class, so the value always matches the GUID
            // declared above.
            get
            {
                // Return Guid of this class
                return ((TypeGuidAttribute)typeof(CAMProperty).GetCustomAttributes(typeof(TypeGuidAttribute), false)[0]).Guid;
            }
        }

        /// <summary>
        /// Returns/sets compile type
        /// </summary>
        /// <value>Compile type value</value>
        public CAMCompileType CompileType
        {
            get
            {
                // Any stored integer is cast, even one with no named CAMCompileType member.
                return (CAMCompileType)_CompileType;
            }
            set
            {
                _CompileType = (int)value;
            }
        }

        /// <summary>
        /// Get/Set number of interpolation points for CAMs
        /// </summary>
        public int Points
        {
            get
            {
                return _Points;
            }
            set
            {
                _Points = value;
            }
        }
        #endregion
    }
}
