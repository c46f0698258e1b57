using System;
using _3S.ElreVia.TextList;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmGroup.Textlist
{
    /// <summary>The text list an alarm group keeps its message texts in, by the IDs of the messages.</summary>
    internal interface ITextListAdapter
    {
        string Name { get; }

        string TechnicalName { get; }

        bool Available { get; }

        bool ContainsId(string stID);

        bool AddId(string stID);

        bool RemoveId(string stID);

        bool RenameId(string stOldID, string stNewID);

        void SetText(string stID, string stText);

        ITextListRowAdapter GetText(string stID);

        ITextListObject TextListObject { get; }
    }

    /// <summary>One message text of the text list.</summary>
    internal interface ITextListRowAdapter
    {
        string ID { get; }

        string Text { get; }

        bool Exists { get; }
    }

    internal sealed class DefaultTextListRowAdapter : ITextListRowAdapter
    {
        private readonly ITextListRow _row;

        internal DefaultTextListRowAdapter(ITextListRow row)
        {
            _row = row;
        }

        public string ID
        {
            get { return _row.ID; }
        }

        public string Text
        {
            get { return _row.Default; }
        }

        public bool Exists
        {
            get { return true; }
        }
    }

    /// <summary>The text of an ID the text list does not hold: empty.</summary>
    internal sealed class NonExistingTextListRow : ITextListRowAdapter
    {
        internal NonExistingTextListRow(string stID)
        {
            ID = stID;
        }

        public string ID { get; }

        public string Text
        {
            get { return string.Empty; }
        }

        public bool Exists
        {
            get { return false; }
        }
    }

    /// <summary>The text list cannot be fetched for changing.</summary>
    internal sealed class NonEditableTextListException : Exception
    {
        internal NonEditableTextListException()
            : base(Strings.TextListNotEditable)
        {
        }
    }
}
