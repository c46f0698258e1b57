// Stand-in for the host IDE platform: redirects placeholder libraries to chosen versions.

namespace _3S.ElreVia.LibManObject
{
    public interface IPlaceholderRedirection
    {
        void SetRedirectedPlaceholderResolution(string stPlaceholder, string stResolution);
    }
}
