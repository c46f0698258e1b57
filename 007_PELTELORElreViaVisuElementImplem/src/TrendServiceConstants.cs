using System;

namespace _3S.ElreVia.VisuElementImplementationExtensions.Trend.TrendStorage {
	/// <summary>
	/// Constants for communication with <see cref="ITrendAccessor" /> in runtime.
	/// </summary>
	//ET:< @defgroup TrendConfigurationCommunication Runtime communication
	internal static class TrendServiceConstants {
		/// <summary>Command group.</summary>
		internal const UInt16 COMMAND_GROUP_TREND_STORAGE = 30;

		/// <summary>Command for getting time span.</summary>
		internal const UInt16 COMMAND_GET_MINMAX_TIMESTAMPS = 131;
		/// <summary>Command for reading trend data.</summary>
		internal const UInt16 COMMAND_READ_TREND_DATA = 132;


		/// <summary>Subtag: application name.</summary>
		internal const UInt16  TAG_APPLICATION_NAME    = 1;
		/// <summary>Subtag: packet name.</summary>
		internal const UInt16  TAG_PACKET_NAME  	   = 2;
		/// <summary>Subtag: min / max timestamps.</summary>
		internal const UInt16  TAG_TIMESTAMPS          = 3;
		/// <summary>Subtag: variables array.</summary>
		internal const UInt16  TAG_VARIABLES		   = 4;
		
		// COMMAND_GET_MINMAX_TIMESTAMPS (subtag of TAG_GET_MINMAX_TIMESTAMPS_REPLY):
		/// <summary>Reply tag: [get_minmax_timestamps].</summary>
		internal const UInt16 TAG_GET_MINMAX_TIMESTAMPS_REPLY = 131;
		/// <summary>Error code, <see cref="CommandError" />.</summary>
		internal const UInt16 TAG_ERROR = 1;
		/// <summary>Returns two timestamps, min first. Each timestamp structure equals <see cref="VisuCalender" />.</summary>
		internal const UInt16 TAG_GET_MINMAX_TIMESTAMPS = 2;
		/// <summary>Returns count of variables. 32 bit integer.</summary>
		internal const UInt16 TAG_COUNT_VARIABLES = 3;

		// COMMAND_READ_TREND_DATA (subtag of TAG_READ_TREND_DATA_VARIABLES):
/// <summary>Reply tag: [read_trend_data].</summary>
internal const UInt16 TAG_READ_TREND_DATA_VARIABLES = 133;
/// <summary>
/// Top-level tag, numbered next to TAG_READ_TREND_DATA_VARIABLES (133). Reply-level tags sit in the
/// 130s, apart from the small subtag numbers, so they can be told apart wherever both appear.
/// </summary>
internal const UInt16 TAG_RELEVANT_VARIABLES = 134;
		/// <summary>Input &amp; output tag; requested count of variables / returned count of variables.</summary>
internal const UInt16 SUBT_READ_TREND_DATA_VARIABLE = 5;
		/// <summary>Output tag; expected time stamps. Structure equals [] of <see cref="VisuCalender" />.</summary>
internal const UInt16 TAG_READ_TREND_DATA_TIMESTAMPS = 6;
		/// <summary>Output tag; data value of variable.</summary>
internal const UInt16 TAG_READ_TREND_DATA_DATA = 7;
		/// <summary>Input tag for this service, output for <see cref="COMMAND_READ_TREND_DATA" />.</summary>
internal const UInt16 SUBT_RELEVANT_VARIABLE = 8;
		/// <summary>Output tag; validity of data <see cref="TAG_READ_TREND_DATA_DATA" />. Structure , equals [] of <see cref="eVisuTrendValueError" />.</summary>
internal const UInt16 TAG_READ_TREND_DATA_VALIDITY = 9;
/// <summary>
/// Output tag for the packet within read-trend-data. It continues the subtag sequence after 9, and
/// these numbers must match the runtime's, so changing one breaks decoding on either side.
/// </summary>
internal const UInt16 TAG_READ_TREND_DATA_PACKET = 10;
		/// <summary>
		/// Uses value 9, the same as TAG_READ_TREND_DATA_VALIDITY, so which one a 9 means depends
		/// on the enclosing tag. Check the parent tag before reusing or renumbering it.
		/// </summary>
		internal const UInt16 SUBT_VARIABLE_DESCRIPTION = 9;
		/// <summary>
		/// Line and area properties follow as 11 and 12, one number per subtag kind.
		/// </summary>
		internal const UInt16 SUBT_LINE_PROPERTIES = 11;
		internal const UInt16 SUBT_AREA_PROPERTIES = 12;

	}
}
