// Stand-in for the host IDE platform: a one-line editor of IEC text.
using System;

namespace _3S.ElreVia.IECTextEditor
{
    public interface ISingleLineIECTextEditor2
    {
        string Text { get; set; }

        bool ReadOnly { get; set; }

        event EventHandler TextChanged;
    }
}
