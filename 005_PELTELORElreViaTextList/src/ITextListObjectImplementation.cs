namespace _3S.ElreVia.TextList
{
    /// <summary>
    /// Pairs a text list object with the name it is handled under.
    /// </summary>
    public interface ITextListObjectImplementation
    {
        ITextListObject TextListObject { get; }

        string TextListName { get; }
    }
}
