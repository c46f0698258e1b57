using System.Collections.Generic;

namespace _3S.ElreVia.TextList
{
    public interface ITextListObjectContainer
    {
        /// <summary>
        /// Each entry pairs a text list object with its text list name.
        /// </summary>
        IEnumerable<ITextListObjectImplementation> TextListObjectImplementations { get; }
    }
}
