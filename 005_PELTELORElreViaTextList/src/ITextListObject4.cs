using System.IO;

namespace _3S.ElreVia.TextList
{
    public interface ITextListObject4 : ITextListObject
    {
        /// <summary>
        /// An overload of ITextListObject.Dump that takes a separator character.
        /// </summary>
        void Dump(TextWriter writer, char chSeparator);
    }
}
