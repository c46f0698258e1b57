using System.Collections.Generic;
using System.IO;
using System.Linq;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.TextList
{
    /// <summary>
    /// A text list: rows of ID, default text and the texts of the list's languages.
    /// </summary>
    public class TextListObject : ITextListObject2, ITextListObject4
    {
        private List<TextListRow> _rows = new List<TextListRow>();

        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;

        /// <summary>
        /// The languages of the list, in the order of their columns.
        /// </summary>
        public List<string> Languages { get; private set; } = new List<string>();

        public int Count => _rows.Count;

        public ITextListRow GetTextListRowAt(int nIndex) => _rows[nIndex];

        public void InsertRow(ITextListRow row, int nIndex)
        {
            TextListRow textListRow = row as TextListRow ?? new TextListRow { ID = row.ID, Default = row.Default };
            _rows.Insert(nIndex, textListRow);
        }

        public void RemoveRow(int nIndex) => _rows.RemoveAt(nIndex);

        public void Dump(TextWriter writer) => Dump(writer, '\t');

        /// <summary>
        /// Writes one line a row: ID, default text, then the text of each language.
        /// </summary>
        public void Dump(TextWriter writer, char chSeparator)
        {
            foreach (TextListRow row in _rows)
            {
                IEnumerable<string> texts = Languages.Select(language => row.Texts.TryGetValue(language, out string stText) ? stText : string.Empty);
                writer.WriteLine(string.Join(chSeparator.ToString(), new[] { row.ID, row.Default }.Concat(texts)));
            }
        }

        public object Clone()
        {
            return new TextListObject { MetaObject = MetaObject, Languages = new List<string>(Languages), _rows = _rows.Select(r => r.Copy()).ToList() };
        }
    }
}
