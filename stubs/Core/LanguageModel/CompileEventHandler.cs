// Stand-in for the host IDE platform: the handler of a compile event.

namespace _3S.ElreVia.Core.LanguageModel
{
    public delegate void CompileEventHandler(object sender, CompileEventArgs e);
}
