/*
 * Supplies a property category whose text is the resource string under the given key, with leading
 * tabs added for three of the CPU IO categories.
 */
using System.Text;
using System.ComponentModel;
using System.Resources;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System.Runtime.InteropServices;

namespace Lorvolin.GMProgrammer.GMMainUnit.CPUIO
{
    /// <summary>
    /// Subclasses the <see cref="CategoryAttribute"/> to enable localizing (internationalisation) to be
    /// performed on <b>CategoryAttribute</b>.
    /// </summary>
    /// <example>
    ///     [LocalizeCategory("CategoryFoo")]
    /// </example>
    [ComVisible( false )]
    public class LocalizeCategoryAttribute : CategoryAttribute
    {
        private readonly string resourceName;
        public LocalizeCategoryAttribute( string key )
        {
            this.resourceName = key;
        }
        protected override string GetLocalizedString( string value )
        {
            // Under an ordinal text sort, tabs come before letters, so more tabs put a category
            // earlier. The order is input time constant (three tabs), then Ch0 inputs (two), then
            // Ch0 outputs (one), then any other key (none).
            switch (resourceName)
            {
                case "TCIO_LBL_CAT_INPUT_TIME_CONSTANT":
                    return "\t\t\t" + Resources.ResourceManager.GetString( resourceName );
                case "TCIO_LBL_CAT_CH0_IN":
                    return "\t\t" + Resources.ResourceManager.GetString( resourceName );
                case "TCIO_LBL_CAT_CH0_OUT":
                    return "\t" + Resources.ResourceManager.GetString( resourceName );
                default:    
                    return Resources.ResourceManager.GetString( resourceName );
            }
        }
    }
}
