namespace _3S.ElreVia.TextList
{
    public interface ITextListObject2 : ITextListObject
    {
        /// <summary>
        /// Inserting is only on this extension; callers cast to ITextListObject2 to insert rows.
        /// </summary>
        void InsertRow(ITextListRow row, int nIndex);
    }
}
