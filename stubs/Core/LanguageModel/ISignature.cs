// Stand-in for the host IDE platform: the signature (declaration) of a POU, a list or a device.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ISignature
    {
        IVariable[] All { get; }
        IVariable this[int nIndex] { get; }
        bool HasAttribute(string stAttribute);
    }
}
