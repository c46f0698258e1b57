// Stand-in for the host IDE platform: a view that names its help topic.

namespace _3S.ElreVia.Core.OnlineHelp
{
    public interface IHasAssociatedOnlineHelpTopic
    {
        string GetOnlineHelpKeyword();

        string GetOnlineHelpUrl();
    }
}
