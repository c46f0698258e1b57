// Stand-in for the host IDE platform: name-based GUIDs.
using System;
using System.Security.Cryptography;
using System.Text;

namespace _3S.ElreVia.Utilities
{
    public static class GuidHelper
    {
        public enum UUIDVersion
        {
            Version5 = 5,
            Version5SHA1 = Version5,
            Sha1 = Version5,
        }

        public static Guid CreateNameBasedGuid(Guid namespaceGuid, Guid objectGuid, string stName, UUIDVersion version)
        {
            return CreateNameBasedGuid(namespaceGuid, objectGuid, stName);
        }

        public static Guid CreateNameBasedGuid(Guid namespaceGuid, Guid objectGuid, string stName)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                byte[] name = Encoding.UTF8.GetBytes(stName);
                byte[] input = new byte[32 + name.Length];
                namespaceGuid.ToByteArray().CopyTo(input, 0);
                objectGuid.ToByteArray().CopyTo(input, 16);
                name.CopyTo(input, 32);
                byte[] hash = sha1.ComputeHash(input);
                byte[] bytes = new byte[16];
                Array.Copy(hash, bytes, 16);
                bytes[7] = (byte)((bytes[7] & 0x0F) | 0x50);
                bytes[8] = (byte)((bytes[8] & 0x3F) | 0x80);
                return new Guid(bytes);
            }
        }
    }
}
