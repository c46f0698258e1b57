// Stand-in for the host IDE platform: finds the selection of the front editor; the IDE's code editors are not rebuilt, so nothing is ever selected.
using System;
using _3S.ElreVia.BrowserCommands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{301CBE34-6A17-4DE8-B9A3-3E03E8C4CB9C}")]
    public class HostBrowserCommandHelper : IBrowserCommandHelper3
    {
        public void GetCurrentSelection(WhatToFind whatToFind, out string stExpression, out Guid objectGuid, out IPreCompileContext precompileContext)
        {
            stExpression = null;
            objectGuid = Guid.Empty;
            precompileContext = null;
        }

        public void GetCurrentSelection(WhatToFind whatToFind, out IExpression6 expression, out string stExpression, out Guid objectGuid, out IPreCompileContext precompileContext)
        {
            expression = null;
            GetCurrentSelection(whatToFind, out stExpression, out objectGuid, out precompileContext);
        }
    }
}
