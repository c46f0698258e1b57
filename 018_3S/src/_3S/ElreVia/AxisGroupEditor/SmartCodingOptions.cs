/*
 * Reads the pre-compile check setting from a fixed subkey under the compile options root. The
 * setting defaults to enabled when no bool value is stored there.
 */
using _3S.ElreVia.Core;

namespace _3S.ElreVia.AxisGroupEditor
{
	internal static class SmartCodingOptions
	{
		private static readonly string ENABLE_PRECOMCHECK = "EnablePrecomCheck";

		private static readonly string SUB_KEY = "{24F0D403-55B9-41af-A07F-8C46BDAEEF8E}";

		public static bool EnablePreCompileCheck
		{
			get
			{
				if (OptionKey.HasValue(ENABLE_PRECOMCHECK, typeof(bool)))
				{
					return (bool)OptionKey[ENABLE_PRECOMCHECK];
				}
				else
				{
					return true;
				}

			}
		}

		private static ElreVia.Core.Options.IOptionKey OptionKey
		{
			get
			{
				// The subkey is fetched through CreateSubKey on every access.
				return APEnvironment.OptionStorage.GetRootKey(ElreVia.Core.Options.OptionRoot.COMPILE_OPTIONS).CreateSubKey(SUB_KEY);
			}
		}
	}
}
