using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;

namespace Lorvolin.GMProgrammer.GMPlotLib
{
    /// <summary>
    /// Converts plot values of any convertible type to float for drawing, and back to the
    /// configured type; text uses en-US formatting.
    /// </summary>
    public class PlotLibTypeConverter
    {
        protected Type type;			// The type of the values to convert from and to
        protected Type lastType;		// The type of the last value converted
        protected TypeConverter tc;			// The type converter used to convert the values
        protected bool bUnsigned;		// If the value is unsigned type true, otherwise false
        protected CultureInfo culture = new CultureInfo("en-US");

        /// <summary>
        /// The Constructor
        /// </summary>
        public PlotLibTypeConverter()
        {
            // std case: directly type in float
            type = typeof(float);
            lastType = type;
            // Converter for the configured type; it is replaced whenever a value of another type
            // arrives.
            tc = TypeDescriptor.GetConverter(type);
        }

        /// <summary>
        /// The Constructor
        /// </summary>
        /// <param name="type">The type to force the PlotLib to convert data to</param>
        public PlotLibTypeConverter(Type type)
        {
            if (type == null)
                throw new ArgumentNullException();
            this.type = type;
            lastType = this.type;
            tc = TypeDescriptor.GetConverter(this.type);
        }

        /// <summary>
        /// Returns true if the data is present by unsigned data otherwise false
        /// </summary>
        public bool Unsigned
        {
            get { return bUnsigned; }
        }

        /// <summary>
        /// Converts an object to a float
        /// </summary>
        /// <param name="n">The object which shall be converted</param>
        /// <returns>Returns the float value, or 0 if it cannot be converted</returns>
        public virtual float ConvertToNumber(object n)
        {
            try
            {

            // Booleans become 1 or 0 without any converter.
            if (n!= null && n.GetType().Equals(typeof(System.Boolean)))
                return ((bool)n) ? 1.0f : 0.0f;
            // The converter is cached per incoming type and only looked up again when the type
            // changes.
            if (n != null && !n.GetType().Equals(lastType))
            {
                lastType = n.GetType();
                tc = TypeDescriptor.GetConverter(lastType);
                if (!tc.CanConvertTo(typeof(float)))
                {
                    // If the new type cannot become a float, lastType and tc go back to the
                    // configured type.
                    lastType = type;
                    tc = TypeDescriptor.GetConverter(type);
                    return 0;
                }
            }
            // Any failure, including null input or a conversion exception, ends in the 0 below.
            return (float)tc.ConvertTo(n, typeof(float));
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Converts a value back to an object of the configured type
        /// </summary>
        /// <param name="n">The value which shall be converted back</param>
        /// <returns>Returns a object which has been converted back</returns>
        public virtual object ConvertBackToObject(object n)
        {
            try
            {
                // On failure the input is returned unchanged, so callers may receive an object of
                // the original type.
                return TypeDescriptor.GetConverter(n).ConvertTo(n, type);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, @"Convert Error", ex.Message);
                return n;
            }
        }

        /// <summary>
        /// Converts an number to a string
        /// </summary>
        /// <param name="n">The number to convert</param>
        /// <returns>Returns the converted string</returns>
        public virtual string ConvertFromFloatToString(float n)
        {
            // en-US formatting keeps the decimal point independent of the user's locale.
            return n.ToString(culture.NumberFormat);
        }

        /// <summary>
        /// Converts an ulong to a string
        /// </summary>
        /// <param name="n">The ulong to convert</param>
        /// <returns>Returns the converted string</returns>
        public virtual string ConvertFromUlongToString(ulong n)
        {
            Debug.Assert(false, @"Convert Error");
            return String.Empty;
        }
    }

}
