// Stand-in for the host IDE platform: finds the selected expression in the front editor.
using System;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.BrowserCommands
{
    public interface IBrowserCommandHelper3 : IBrowserCommandHelper
    {
        void GetCurrentSelection(WhatToFind whatToFind, out IExpression6 expression, out string stExpression, out Guid objectGuid, out IPreCompileContext precompileContext);
    }
}
