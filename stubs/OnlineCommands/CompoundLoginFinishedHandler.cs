// Stand-in for the host IDE platform: the handler of a finished login of one or more applications.

namespace _3S.ElreVia.OnlineCommands
{
    public delegate void CompoundLoginFinishedHandler(object sender, LoginServiceEventArgs e);
}
