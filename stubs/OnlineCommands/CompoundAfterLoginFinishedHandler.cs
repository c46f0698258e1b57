// Stand-in for the host IDE platform: the handler that runs after a finished login of one or more applications.

namespace _3S.ElreVia.OnlineCommands
{
    public delegate void CompoundAfterLoginFinishedHandler(object sender, LoginServiceEventArgs e);
}
