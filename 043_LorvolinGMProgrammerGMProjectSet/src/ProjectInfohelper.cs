/*
 * Provides typed reads of IProjectInfoObject values and the property key names the project-info
 * editor uses. TryGetValue yields a value only when the key exists and its stored object is of
 * type T. GetValueAsString builds on TryGetValue and turns any failure into an empty string.
 */
using System;

using _3S.ElreVia.ProjectInfoObject;

namespace Lorvolin.GMProgrammer.GMProjectSettings
{
    internal static class ProjectInfoObjectExtensions
    {
        /// <summary>
        /// A type mismatch returns false with default(T). For example, a stored int 5 requested as
        /// string gives false and null. A stored null also gives false, because null is never "is
        /// T".
        /// </summary>
        public static bool TryGetValue<T>(this IProjectInfoObject pio, string key, out T value)
        {
            if (pio.ContainsValue(key))
            {
                object valueAsObject = pio.GetValue(key);
                if (valueAsObject is T)
                {
                    value = (T)valueAsObject;
                    return true;
                }
            }

            value = default(T);
            return false;
        }

        public static string GetValueAsString<T>(this IProjectInfoObject pio, string key)
        {
            T typedValue;
            if (!pio.TryGetValue<T>(key, out typedValue) || typedValue == null)
                return string.Empty;

            if (typedValue is string)
                return typedValue as string;

            return typedValue.ToString();
        }
    }

    // ProjectInfoEditor‚ÅŽg—p‚·‚éProperty–¼
    internal static class WellknownProperties
    {
        /// <summary>
        /// These fixed key strings select stored entries. Changing one makes lookups miss values
        /// saved under the old name.
        /// </summary>
        public static readonly string TITLE = "Title";
        public static readonly string VERSION = "Version";
        public static readonly string AUTHOR = "Author";
        public static readonly string COMPANY = "Company";
        public static readonly string DESCRIPTION = "Description";
        public static readonly string DEFAULTNAMESPACE = "DefaultNamespace";
        public static readonly string LIBRARYCATEGORIES = "LibraryCategories";
        public static readonly string LIBRARYCATEGORYIDS = "LibraryCategoryIds";
        public static readonly string RELEASED = "Released";
        public static readonly string ACTIVATEDONGLELICENSING = "ActivateDongleLicensing";
        public static readonly string ACTIVATEOEMLICENSING = "ActivateOEMLicensing";
        public static readonly string FIRMCODE = "FirmCode";
        public static readonly string PRODUCTCODE = "ProductCode";
        public static readonly string ACTIVATIONURL = "ActivationUrl";
        public static readonly string ACTIVATIONMAIL = "ActivationMail";
        public static readonly string ACTIVATESIGNING = "ActivateSigning";
        public static readonly string PRIVATEKEYFILE = "PrivateKeyFile";
        public static readonly string ALTERNATIVEFIRMCODES = "AlternativeFirmCodes"; 
    }
}
