// Stand-in for the host IDE platform: the object manager with project encryption and removal without the parent's check.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IObjectManager2 : IObjectManager
    {
        string GetEncryptionPassword(int nProjectHandle);

        void EnableEncryption(int nProjectHandle, string stPassword);

        void DisableEncryption(int nProjectHandle);

        void RemoveObjectWithoutParentCheck(int nProjectHandle, Guid objectGuid);
    }
}
