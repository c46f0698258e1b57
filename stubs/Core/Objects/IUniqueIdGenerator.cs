// Stand-in for the host IDE platform: hands out ids unique within one object.

namespace _3S.ElreVia.Core.Objects
{
    public interface IUniqueIdGenerator
    {
        void Reset();

        long GetNext(bool bMarkAsUsed);

        void Use(long nId);

        bool IsUsed(long nId);

        void RestoreFromString(string st);

        string StoreToString();
    }
}
