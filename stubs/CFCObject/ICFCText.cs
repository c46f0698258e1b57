// Stand-in for the host IDE platform: a text of a CFC element.

namespace _3S.ElreVia.CFCObject
{
    public interface ICFCText
    {
        string Text { get; set; }
        bool Modifiable { get; set; }
    }
}
