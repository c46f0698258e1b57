// Stand-in for the host IDE platform: the language model: an IEC scanner; no compiler, so no precompile information is ever found.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{6F0B7C52-3E9A-4C21-9D4B-2A7E51C8F093}"), SystemInterface("_3S.ElreVia.Core.LanguageModel.ILanguageModelManager")]
    public class HostLanguageModelManager : ILanguageModelManager
    {
        public ILMScanner CreateScanner(string stText, bool bIncludeComments, bool bIncludeEndOfLines, bool bIncludePragmas, bool bIncludeWhitespaces)
        {
            return new HostScanner(stText);
        }

        public IPreCompileContext GetPrecompileContext(Guid applicationGuid)
        {
            return null;
        }

        public ISignature FindSignature(Guid objectGuid, out IPreCompileContext context)
        {
            context = null;
            return null;
        }

        public event EventHandler<CompileEventArgs> BeforeCompile;

        private readonly List<ILanguageModelProvider> providers = new List<ILanguageModelProvider>();

        public void PutLanguageModel(ILanguageModelProvider provider, bool bIgnoreErrors)
        {
            providers.Add(provider);
        }

        public void RemoveLanguageModelOfObject(int nProjectHandle, Guid objectGuid)
        {
        }

        public IVarRef GetVarReference(Guid applicationGuid, string stExpression)
        {
            return null;
        }

        public IConverterFromIEC GetConverterFromIEC()
        {
            return new HostConverterFromIEC();
        }

        public IConverterToIEC GetConverterToIEC(bool bTyped, bool bFullPrecision, DisplayMode displayMode)
        {
            return new HostConverterToIEC();
        }

        public IConverterToIEC GetConverterToIEC(bool bTyped)
        {
            return new HostConverterToIEC();
        }

        public string GetApplicationNameByGuid(Guid applicationGuid)
        {
            return SystemInstances.Engine.Projects.PrimaryProject == null || !SystemInstances.ObjectMgr.ExistsObject(SystemInstances.Engine.Projects.PrimaryProject.Handle, applicationGuid)
                ? null : SystemInstances.ObjectMgr.GetMetaObjectStub(SystemInstances.Engine.Projects.PrimaryProject.Handle, applicationGuid).Name;
        }
    }
}
