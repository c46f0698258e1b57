using System.Collections.Generic;

namespace _3S.ElreVia.TextList
{
    /// <summary>
    /// One row of a text list: its ID, the default text and the text of each language.
    /// </summary>
    public class TextListRow : ITextListRow
    {
        public string ID { get; set; } = string.Empty;

        public string Default { get; set; } = string.Empty;

        /// <summary>
        /// The translated texts by language name.
        /// </summary>
        public IDictionary<string, string> Texts { get; } = new Dictionary<string, string>();

        internal TextListRow Copy()
        {
            var copy = new TextListRow { ID = ID, Default = Default };
            foreach (KeyValuePair<string, string> text in Texts)
                copy.Texts.Add(text.Key, text.Value);
            return copy;
        }
    }
}
