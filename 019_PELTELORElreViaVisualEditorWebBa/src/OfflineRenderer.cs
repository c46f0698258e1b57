using System.Collections.Generic;

using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisuGenerated;


namespace _3S.ElreVia.VisualEditor.OfflinePainting
{
    /// <summary>
    /// Holds what the offline painting produced for each element: its scaled properties and its
    /// generated paint commands.
    /// </summary>
    internal class OfflineRenderer
    {
        internal Dictionary<IVisualElem, ScaledElementProperties> ScaledElementPropertiesCache { get; } = new Dictionary<IVisualElem, ScaledElementProperties>();

        internal Dictionary<IVisualElem, IGeneratedPaintResult2> PaintResultCache { get; } = new Dictionary<IVisualElem, IGeneratedPaintResult2>();

        internal TransformationHelper WebBasedEditorScaledTransformationHelper(IVisualElem elem)
        {
            // Throws KeyNotFoundException for an element without scaled properties.
            ScaledElementProperties scaled = ScaledElementPropertiesCache[elem];
            // A factor counts only where its axis is scaled. With ScaleHorizontally false and a
            // factor of 2, the horizontal factor is 1.0.
            return new TransformationHelper(scaled.ScaleHorizontally ? scaled.HorizontalScaleFactor : 1.0, scaled.ScaleVertically ? scaled.VerticalScaleFactor : 1.0);
        }

        internal IGeneratedPaintResult2 DrawVisualElementRaw(IVisualElem elem)
        {
            IGeneratedPaintResult2 result;
            // Null for an element that has no paint result.
            return PaintResultCache.TryGetValue(elem, out result) ? result : null;
        }
    }
}
