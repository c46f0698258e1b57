using System;
using System.IO;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.TextList
{
    public interface ITextListObject : IObject, ICloneable
    {
        int Count { get; }

        /// <summary>
        /// Rows are indexed from 0 to Count minus one, as the download code iterates them.
        /// </summary>
        ITextListRow GetTextListRowAt(int nIndex);

        void RemoveRow(int nIndex);

        void Dump(TextWriter writer);
    }
}
