using System;

using _3S.ElreVia.Core.Options;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
	/// <summary>
	/// Static access to editor layout options. Every getter returns a fixed default when the key is
	/// missing or holds a value of another type.
	/// </summary>
	internal abstract class OptionsHelper
	{
		/// <summary>
		/// Key for storage of the height of the position graph
		/// </summary>
		private static readonly string GRAPHWINDOW_POSITIONHEIGHT = "GraphWindow_PositionHeight";

		/// <summary>
		/// Key for storage of the height of the velocity graph
		/// </summary>
		private static readonly string GRAPHWINDOW_VELOCITYHEIGHT = "GraphWindow_VelocityHeight";

		/// <summary>
		/// Key for storage of the height of the acceleration graph
		/// </summary>
		private static readonly string GRAPHWINDOW_ACCELERATIONHEIGHT = "GraphWindow_AccelerationHeight";

		/// <summary>
		/// Key for storage of the height of the jerk graph
		/// </summary>
		private static readonly string GRAPHWINDOW_JERKHEIGHT = "GraphWindow_JerkHeight";

		/// <summary>
		/// Key for storage of the spliter distance of the vertical spliter
		/// </summary>
		private static readonly string GRAPHWINDOW_SPLITERDISTANCE = "GraphWindow_SpliterDistance";

		/// <summary>
		/// Key for storage of the fitting flag (auto sizing)
		/// </summary>
		private static readonly string GRAPHWINDOW_FITTINGSIZEFLAG = "GraphWindow_FittingSizeFlag";

		/// <summary>
		/// Key for storage of the spliter distance of the vertical spliter
		/// </summary>
		private static readonly string TAPPETWINDOW_SPLITERDISTANCE = "TappetWindow_SpliterDistance";

		/// <summary>
		/// All options live under this subkey. Changing it leaves stored values behind, and every
		/// getter then falls back to its default.
		/// </summary>
		private static readonly string SUB_KEY = "{C6AB1E9E-2AAF-4457-8A0C-A1489467848E}";

		//==========================================================================
		// ASSEMICS
		//==========================================================================
		/// <summary>
		/// The height des position graph
		/// </summary>
		public static int PositionHeight
		{
			get
			{
				// -1 means no height has been stored, and callers must treat it as unset.
				if (OptionKey.HasValue(GRAPHWINDOW_POSITIONHEIGHT, typeof(int)))
					return (int)OptionKey[GRAPHWINDOW_POSITIONHEIGHT];
				else
					return -1;
			}
			set
			{
				// The getter reads back only a value stored as int, so setters must keep the
				// stored type.
				OptionKey[GRAPHWINDOW_POSITIONHEIGHT] = value;
			}
		}

		/// <summary>
		/// The height des velocity graph
		/// </summary>
		public static int VelocityHeight
		{
			get
			{
				if (OptionKey.HasValue(GRAPHWINDOW_VELOCITYHEIGHT, typeof(int)))
					return (int)OptionKey[GRAPHWINDOW_VELOCITYHEIGHT];
				else
					return -1;
			}
			set
			{
				OptionKey[GRAPHWINDOW_VELOCITYHEIGHT] = value;
			}
		}

		/// <summary>
		/// The height des acceleration graph
		/// </summary>
		public static int AccelerationHeight
		{
			get
			{
				if (OptionKey.HasValue(GRAPHWINDOW_ACCELERATIONHEIGHT, typeof(int)))
					return (int)OptionKey[GRAPHWINDOW_ACCELERATIONHEIGHT];
				else
					return -1;
			}
			set
			{
				OptionKey[GRAPHWINDOW_ACCELERATIONHEIGHT] = value;
			}
		}

		/// <summary>
		/// The height des jerk graph
		/// </summary>
		public static int JerkHeight
		{
			get
			{
				if (OptionKey.HasValue(GRAPHWINDOW_JERKHEIGHT, typeof(int)))
					return (int)OptionKey[GRAPHWINDOW_JERKHEIGHT];
				else
					return -1;
			}
			set
			{
				OptionKey[GRAPHWINDOW_JERKHEIGHT] = value;
			}
		}

		/// <summary>
		/// The spliter distance of the main spliter
		/// </summary>
		public static double SpliterDistance
		{
			get
			{
				// This is stored as a double, unlike the int tappet distance. The default 1.0 /
				// 1.75 is about 0.571.
				if (OptionKey.HasValue(GRAPHWINDOW_SPLITERDISTANCE, typeof(double)))
					return (double)OptionKey[GRAPHWINDOW_SPLITERDISTANCE];
				else
					return 1.0 / 1.75;
			}
			set
			{
				OptionKey[GRAPHWINDOW_SPLITERDISTANCE] = value;
			}
		}

		/// <summary>
		/// The spliter distance of the main spliter
		/// </summary>
		public static int TappetSpliterDistance
		{
			get
			{
				// The default when nothing is stored is 600.
				if (OptionKey.HasValue(TAPPETWINDOW_SPLITERDISTANCE, typeof(int)))
					return (int)OptionKey[TAPPETWINDOW_SPLITERDISTANCE];
				else
					return 600;
			}
			set
			{
				OptionKey[TAPPETWINDOW_SPLITERDISTANCE] = value;
			}
		}

		/// <summary>
		/// The fitting size falg
		/// </summary>
		public static bool FittingSizeFlag
		{
			get
			{
				if (OptionKey.HasValue(GRAPHWINDOW_FITTINGSIZEFLAG, typeof(bool)))
					return (bool)OptionKey[GRAPHWINDOW_FITTINGSIZEFLAG];
				else
					return false;
			}
			set
			{
				OptionKey[GRAPHWINDOW_FITTINGSIZEFLAG] = value;
			}
		}

		//==========================================================================

		/// <summary>
		/// The root key of all options
		/// </summary>
		private static IOptionKey OptionKey
		{
			get
			{
				// The key is resolved on every get and set; nothing is cached here.
				return APEnvironment.OptionStorage.GetRootKey(OptionRoot.Object).CreateSubKey(SUB_KEY);
			}

		}

	}
}
