using System;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.AlarmConfigurationObjects.AlarmClass
{
    /// <summary>
    /// Used to store font name, size and style
    /// </summary>
    public sealed class AlarmFontDescription : IAlarmFontDescription
    {
        /// <summary>
        /// Font name
        /// </summary>
        private string _stFontName;

        /// <summary>
        /// Font size in points
        /// </summary>
        private float _fFontSize;

        /// <summary>
        /// Font style
        /// </summary>
        private int _iFontStyle;

        /// <summary>
        /// Initializes a new instance of the AlarmFontDescription class
        /// </summary>
        /// <param name="stFontName">Name of the font</param>
        /// <param name="fFontSize">Size of the font in points</param>
        /// <param name="iFontStyle">Font style</param>
        internal AlarmFontDescription(string stFontName, float fFontSize, int iFontStyle)
        {
            _stFontName = stFontName;
            _fFontSize = fFontSize;
            _iFontStyle = iFontStyle;
        }

        #region Overrides

        public override int GetHashCode()
        {
            // Both equality and the hash code use ToString, so two descriptions are equal exactly
            // when name, size and style print the same.
            return ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // An object of any other type counts as equal when its ToString text matches.
            return obj != null && ToString().Equals(obj.ToString());
        }

        public override string ToString()
        {
            // Example: "Arial, size 10, style 1". The size is printed with the current culture's
            // number format.
            return string.Format("{0}, size {1}, style {2}", _stFontName, _fFontSize, _iFontStyle);
        }

        #endregion

        #region IAlarmFontDescription Members

        public string Name
        {
            get
            {
                return _stFontName;
            }
        }

        public float Size
        {
            get
            {
                return _fFontSize;
            }
        }

        public int Style
        {
            get
            {
                return _iFontStyle;
            }
        }

        #endregion
    }
}
