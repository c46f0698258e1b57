using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMMainUnit.CPUIO
{
    /// <summary>
    /// Maps enum values to and from resource texts, so the grid shows and accepts translated names.
    /// </summary>
    class EnumConverterClass : EnumConverter
    {
        Dictionary<string, object> dicConvertFrom = new Dictionary<string, object>();
        Dictionary<object, string> dicConvertTo = new Dictionary<object, string>();

        public EnumConverterClass(Type type)
            : base(type)
        {
            // For each member, the member name is the resource key. If no text is found, the name
            // itself is used, so every value always has an entry in both maps.
            foreach (object value in Enum.GetValues(type))
            {
                string strKey = value.ToString();
                string resValue = Resources.ResourceManager.GetString(string.Format("{0}", strKey));

                if (resValue != null)
                {
                    // Two members whose texts are equal make Add throw an ArgumentException, so
                    // translated texts must be unique within one enum.
                    dicConvertFrom.Add(resValue, value);
                    dicConvertTo.Add(value, resValue);
                }
                else
                {
                    dicConvertFrom.Add(strKey, value);
                    dicConvertTo.Add(value, strKey);
                }
            }
        }

        //
        //  Summary:
        //     Converts the given object to the type of this converter, using the specified
        //     context and culture information.
        //
        //  Parameters:
        //    context:
        //     An System.ComponentModel.ITypeDescriptorContext that provides a format context.
        //
        //    culture:
        //     A System.Globalization.CultureInfo. If null is passed, the current culture is
        //     assumed.
        //
        //    value:
        //     The System.Object to convert.
        //
        // Returns:
        //     An System.Object that represents the converted value.
        //
        // Exceptions:
        //   System.ComponentModel.NotSupportedException:
        //     The conversion cannot be performed.
        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
        {
            // Only exact matches of the shown text are accepted. An unknown string leaves ret null
            // and returns null rather than throwing.
            if (value is string)
            {
                object ret;
                dicConvertFrom.TryGetValue( (string) value, out ret );
                return ret;
            }
            else return base.ConvertFrom( context, culture, value );
        }
        //
        //  Summary:
        //     Converts the given value object to the specified type, using the arguments.
        //
        //  Parameters:
        //    context:
        //     An System.ComponentModel.ITypeDescriptorContext that provides a format context.
        //
        //    culture:
        //     A System.Globalization.CultureInfo. If null is passed, the current culture is
        //     assumed.
        //
        //    value:
        //     The System.Object to convert.
        //
        //    destinationType:
        //     The System.Type to convert the value parameter to.
        //
        // Returns:
        //     An System.Object that represents the converted value.
        //
        // Exceptions:
        //   System.ArgumentNullException:
        //     The destinationType parameter is null.
        //
        //   System.ComponentModel.NotSupportedException:
        //     The conversion cannot be performed.
        public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
        {
            if (destinationType == typeof(string))
            {
                string ret;
                // A value that is not a member of the enum, for example a stored 5 in a two-member
                // type, finds no entry and yields null.
                dicConvertTo.TryGetValue( value, out ret );
                return ret;
            }
            else return base.ConvertTo( context, culture, value, destinationType );
        }

    }
}
