// Stand-in for the host IDE platform: the signature (declaration) of a POU, a list or a device.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ISignature
    {
        int Id { get; }
        string Name { get; }
        IVariable[] All { get; }
        IVariable this[int nIndex] { get; }
        bool HasAttribute(string stAttribute);
        string GetAttributeValue(string stAttribute);
        Operator POUType { get; }
        string OrgName { get; }

        System.Guid ObjectGuid { get; }

        bool GetFlag(SignatureFlag flag);
    }
}
