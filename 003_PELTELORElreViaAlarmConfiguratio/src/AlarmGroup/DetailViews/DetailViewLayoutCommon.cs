/*
 * Supplies the fixed pixel sizes that the detail view layout engines use, each multiplied by the
 * scaling factors from ScalingMeasuringForm. The factors are read once, when the class is first
 * used, and every size and width helper derives from them.
 */
using System.Windows.Forms;
using System.Drawing;

using _3S.ElreVia.AlarmConfigurationEditors.Common;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmGroup.DetailViews
{
	internal static class DetailViewLayoutCommon
	{
		// Corresponding to fixed standard sizes of control elements used in the layouter.
		private const int LABEL_WIDTH = 95;
		private const int COMBOBOX_WIDTH = 60;
		private const int FILLER_WIDTH = 15;
		private const int TEXTBOX_HEIGHT = 25;

		// Additional margins
		private const int RIGHT_MARGIN = 5;

		/// <summary>
		/// Set once in the static constructor, so later changes to the scaling factors are not
		/// picked up.
		/// </summary>
		private static float s_fScaleFactorX;
		private static float s_fScaleFactorY;
		static DetailViewLayoutCommon()
		{
			SizeF scalingFactors = ScalingMeasuringForm.ScalingFactors;
			s_fScaleFactorX = scalingFactors.Width;
			s_fScaleFactorY = scalingFactors.Height;
		}

		/// <summary>
		/// The cast truncates: at factor 1.25, 95 becomes 118 rather than 118.75.
		/// </summary>
		internal static int ScaleHorizontally( int iWidth ) { return (int)(iWidth * s_fScaleFactorX); }
		private static int ScaleVertically( int iHeight ) { return (int)(iHeight * s_fScaleFactorY); }

		internal static int LabelWidth { get { return ScaleHorizontally(LABEL_WIDTH); } }
		internal static int ComboboxWidth { get { return ScaleHorizontally(COMBOBOX_WIDTH); } }
		internal static int FillerWidth { get { return ScaleHorizontally(FILLER_WIDTH); } }
		internal static int TextboxHeight { get { return ScaleVertically(TEXTBOX_HEIGHT); } }

		/// <summary>
		/// Label and margin are scaled separately before subtracting; at scale 1 a width of 638
		/// gives 538, and no lower limit is applied.
		/// </summary>
		internal static int GetAvailableWidth( int iWidthParentControl ) { return iWidthParentControl - DetailViewLayoutCommon.ScaleHorizontally(LABEL_WIDTH) - DetailViewLayoutCommon.ScaleHorizontally(RIGHT_MARGIN); }
		/// <summary>
		/// Half of what remains after one combo box and two fillers: (538-60-30)/2 = 224 at scale
		/// 1; integer division drops an odd pixel.
		/// </summary>
		internal static int GetDigitalViewTextBoxWidth( int iAvailableWidth ) { return ( iAvailableWidth - ScaleHorizontally(COMBOBOX_WIDTH) - 2*ScaleHorizontally(FILLER_WIDTH) ) / 2; }
	}
}
