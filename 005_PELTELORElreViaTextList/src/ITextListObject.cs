namespace _3S.ElreVia.TextList
{
    public interface ITextListObject
    {
    }
}
