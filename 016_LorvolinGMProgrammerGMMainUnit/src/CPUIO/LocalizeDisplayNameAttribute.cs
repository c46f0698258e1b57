using System.Text;
using System.ComponentModel;
using System.Resources;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System.Runtime.InteropServices;

namespace Lorvolin.GMProgrammer.GMMainUnit.CPUIO
{
    /// <summary>
    /// Subclasses the <see cref="DisplayNameAttribute"/> to enable localizing (internationalisation) to be
    /// performed on <b>DisplayName</b>.
    /// </summary>
    /// <example>
    /// [LocalizeDisplayName("DisplayBarFoo")]
    /// </example>
    [ComVisible( false )]
    public class LocalizeDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string resourceName;
        public LocalizeDisplayNameAttribute( string key )
        {
            this.resourceName = key;
        }

        /// <summary>
        /// Resolved on each read rather than in the constructor, so the name follows the UI culture
        /// in effect when the grid draws. A missing key gives null.
        /// </summary>
        public override string DisplayName
        {
            get { return Resources.ResourceManager.GetString( resourceName ); }
        }
    }
}
