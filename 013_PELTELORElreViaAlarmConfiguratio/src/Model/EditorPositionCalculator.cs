namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// Encodes an embedded subelement, its row and a column (subelement position) into one editor
    /// position, and decodes it again.
    /// </summary>
    public interface IEditorPositionCalculator
    {
        EditorPosition CalculateEditorPosition(EmbeddedSubelement subelement, int iRow);

        EditorPosition CalculateEditorPosition(EmbeddedSubelement subelement, int iRow, byte subelementPosition);

        void DetermineEditorPosition(EditorPosition position, out EmbeddedSubelement subelement, out int iRow, out byte subelementPosition);

        void DetermineEditorPosition(EditorPosition position, out EmbeddedSubelement subelement, out int iAdditionalOffset, out int iRow, out byte subelementPosition);
    }

    /// <summary>
    /// Layout of a position: subelement in bits 40 and up, the row in bits 8 to 39, the column in
    /// bits 0 to 7. A row of the last notification action carries the action's index in its upper and
    /// the row inside the action in its lower 16 bits.
    /// </summary>
    public class EditorPositionCalculator : IEditorPositionCalculator
    {
        private const int SUBELEMENT_SHIFT = 40;
        private const int ROW_SHIFT = 8;

        public EditorPosition CalculateEditorPosition(EmbeddedSubelement subelement, int iRow)
        {
            return CalculateEditorPosition(subelement, iRow, 0);
        }

        public EditorPosition CalculateEditorPosition(EmbeddedSubelement subelement, int iRow, byte subelementPosition)
        {
            return (EditorPosition)(((long)subelement << SUBELEMENT_SHIFT) | ((long)(uint)iRow << ROW_SHIFT) | subelementPosition);
        }

        public void DetermineEditorPosition(EditorPosition position, out EmbeddedSubelement subelement, out int iRow, out byte subelementPosition)
        {
            long value = (long)position;
            subelement = (EmbeddedSubelement)(value >> SUBELEMENT_SHIFT);
            iRow = (int)(uint)((value >> ROW_SHIFT) & 0xFFFFFFFFL);
            subelementPosition = (byte)(value & 0xFF);
        }

        public void DetermineEditorPosition(EditorPosition position, out EmbeddedSubelement subelement, out int iAdditionalOffset, out int iRow, out byte subelementPosition)
        {
            int iCombinedRow;
            DetermineEditorPosition(position, out subelement, out iCombinedRow, out subelementPosition);
            iAdditionalOffset = (int)((uint)iCombinedRow >> 16);
            iRow = iCombinedRow & 0xFFFF;
        }
    }
}
