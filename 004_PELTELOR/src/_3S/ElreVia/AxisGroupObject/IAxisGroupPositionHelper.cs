namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// Creates, decodes and compares axis group positions.
    /// </summary>
    public interface IAxisGroupPositionHelper
    {
        IAxisGroupPosition Create(AxisGroupPositionPart part, uint Id, uint column);

        IAxisGroupPosition FromPosition(long lPosition);

        int Compare(IAxisGroupPosition p1, IAxisGroupPosition p2);

        /// <summary>
        /// Both results are out parameters, so every implementation must assign them before
        /// returning.
        /// </summary>
        void NormalizeSelection(int nStartOffset, int nLength, int nTextLen, out int nStartOffsetN, out int nLengthN);
    }
}
