// Stand-in for the host IDE platform: an element (box, input, output) of a CFC implementation.
using System.Collections;

namespace _3S.ElreVia.CFCObject
{
    public interface ICFCElement : ICFCItem
    {
        KindOfCall KindOfCall { get; set; }
        bool EnEno { get; set; }
        IList Inputs { get; }
        IList Outputs { get; }
        IList Texts { get; }
    }
}
