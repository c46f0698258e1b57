// Stand-in for the host IDE platform: finds what is selected in the front editor.
using System;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.BrowserCommands
{
    public interface IBrowserCommandHelper
    {
        void GetCurrentSelection(WhatToFind whatToFind, out string stExpression, out Guid objectGuid, out IPreCompileContext precompileContext);
    }
}
