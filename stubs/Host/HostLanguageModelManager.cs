// Stand-in for the host IDE platform: the language model: an IEC scanner; no compiler and no libraries, so the precompile information is always empty, no signature has a base or an interface, nothing is excluded from the build.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{6F0B7C52-3E9A-4C21-9D4B-2A7E51C8F093}"), SystemInterface("_3S.ElreVia.Core.LanguageModel.ILanguageModelManager")]
    public class HostLanguageModelManager : ILanguageModelManager22
    {
        public ILMScanner CreateScanner(string stText, bool bIncludeComments, bool bIncludeEndOfLines, bool bIncludePragmas, bool bIncludeWhitespaces)
        {
            return new HostScanner(stText);
        }

        public IPreCompileContext GetPrecompileContext(Guid applicationGuid)
        {
            return new HostPreCompileContext();
        }

        public IPreCompileContext GetLibraryPrecompileContext(string stLibraryId)
        {
            return new HostPreCompileContext();
        }

        public event EventHandler AfterLazyLibraryLoad;

        public int PendingLibrariesInLoadQueue => 0;

        public ISignature2 GetBaseSignature(ISignature2 signature)
        {
            return null;
        }

        public IEnumerable<ISignature2> GetAllInterfaces(ISignature2 signature)
        {
            return new ISignature2[0];
        }

        public ITypeInfo TypeInfo { get; } = new HostTypeInfo();

        public bool IsExcludedFromBuild(int nProjectHandle, Guid objectGuid)
        {
            return false;
        }

        public ISignature FindSignature(Guid objectGuid, out IPreCompileContext context)
        {
            context = null;
            return null;
        }

        public event CompileEventHandler BeforeCompile;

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

        public ICompileContext GetCompileContext(Guid applicationGuid)
        {
            return null;
        }

        public System.Collections.Generic.IEnumerable<IPreCompileContext> LibraryContexts => new IPreCompileContext[0];

        public string GetApplicationNameByGuid(Guid applicationGuid)
        {
            return SystemInstances.Engine.Projects.PrimaryProject == null || !SystemInstances.ObjectMgr.ExistsObject(SystemInstances.Engine.Projects.PrimaryProject.Handle, applicationGuid)
                ? null : SystemInstances.ObjectMgr.GetMetaObjectStub(SystemInstances.Engine.Projects.PrimaryProject.Handle, applicationGuid).Name;
        }
    }
}
