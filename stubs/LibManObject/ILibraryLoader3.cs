// Stand-in for the host IDE platform: loads the libraries of a project and reads library display names.

namespace _3S.ElreVia.LibManObject
{
    public interface ILibraryLoader3
    {
        bool ParseDisplayName(string stDisplayName, out string stTitle, out string stVersion, out string stCompany);
    }
}
