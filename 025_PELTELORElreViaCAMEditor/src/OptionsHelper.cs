using _3S.ElreVia.Core.Options;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// The heights of the four plots, kept in the option storage between sessions; a height not
	/// stored yet is DEFAULTHEIGHT.
	/// </summary>
	internal static class OptionsHelper
	{
		public const int DEFAULTHEIGHT = 150;

		private const string SUB_KEY = "CAMEditor";

		public static int PositionHeight
		{
			get { return Get("GraphWindow_PositionHeight"); }
			set { OptionKey["GraphWindow_PositionHeight"] = value; }
		}

		public static int VelocityHeight
		{
			get { return Get("GraphWindow_VelocityHeight"); }
			set { OptionKey["GraphWindow_VelocityHeight"] = value; }
		}

		public static int AccelerationHeight
		{
			get { return Get("GraphWindow_AccelerationHeight"); }
			set { OptionKey["GraphWindow_AccelerationHeight"] = value; }
		}

		public static int JerkHeight
		{
			get { return Get("GraphWindow_JerkHeight"); }
			set { OptionKey["GraphWindow_JerkHeight"] = value; }
		}

		private static int Get(string stKey)
		{
			// A stored value of another type counts as not stored, so a changed storage type falls
			// back to DEFAULTHEIGHT instead of failing the cast.
			return OptionKey.HasValue(stKey, typeof(int)) ? (int)OptionKey[stKey] : DEFAULTHEIGHT;
		}

		private static IOptionKey OptionKey
		{
			// Every read and write goes through the user root, so each user keeps their own
			// heights.
			get { return APEnvironment.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(SUB_KEY); }
		}
	}
}
