using System.Text;
using System.ComponentModel;
using System.Resources;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System.Runtime.InteropServices;

namespace Lorvolin.GMProgrammer.GMMainUnit.CPUIO
{
    /// <summary>
    /// Subclasses the <see cref="DescriptionAttribute"/> to enable localizing (internationalisation) to be
    /// performed on <b>DescriptionAttribute</b>.
    /// </summary>
    /// <example>
    /// [LocalizeDescription("DescriptionBarFoo")]
    /// </example>
    [ComVisible( false )]
    public class LocalizeDescriptionAttribute : DescriptionAttribute
    {
        private readonly string resourceName;
        public LocalizeDescriptionAttribute( string key )
        {
            this.resourceName = key;
        }

        /// <summary>
        /// Looked up on every read, so the text follows the current UI culture. A missing key gives
        /// null and an empty description.
        /// </summary>
        public override string Description
        {
            get { return Resources.ResourceManager.GetString(resourceName);}
        }
    }
}
