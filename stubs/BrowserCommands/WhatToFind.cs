// Stand-in for the host IDE platform: what the browser commands look for at the selection.
namespace _3S.ElreVia.BrowserCommands
{
    public enum WhatToFind
    {
        IExpression,
    }
}
