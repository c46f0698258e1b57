namespace _3S.ElreVia.VisualEditor
{
    /// <summary>
    /// The factors default to 1.0 and the flags to false, so an element without settings is not
    /// scaled.
    /// </summary>
    internal class ScaledElementProperties
    {
        internal bool ScaleHorizontally { get; set; }

        internal bool ScaleVertically { get; set; }

        internal double HorizontalScaleFactor { get; set; } = 1.0;

        internal double VerticalScaleFactor { get; set; } = 1.0;
    }

    /// <summary>
    /// The factors actually applied, which are 1.0 for an axis that is not scaled.
    /// </summary>
    internal class TransformationHelper
    {
        internal TransformationHelper(double horizontalScaleFactor, double verticalScaleFactor)
        {
            HorizontalScaleFactor = horizontalScaleFactor;
            VerticalScaleFactor = verticalScaleFactor;
        }

        internal double HorizontalScaleFactor { get; }

        internal double VerticalScaleFactor { get; }
    }
}
