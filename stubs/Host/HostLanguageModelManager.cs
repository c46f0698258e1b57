// Stand-in for the host IDE platform: the language model: an IEC scanner; no compiler and no libraries, so the precompile information is always empty, no signature has a base or an interface, nothing is excluded from the build. Its compile (Build > Generate Code) only asks the providers for their code and reads back the message pragmas in it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using _3S.ElreVia.Core.Messages;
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

        // A message pragma of generated code, after the {messageguid '...'}{p n} of its place.
        private static readonly Regex MessagePragma = new Regex(@"(?:\{messageguid '([^']*)'\}\{p (-?\d+)\}\s*)?\{(error|warning|info) '((?:\$.|[^'$])*)'");

        /// <summary>
        /// Compiles an application as far as the stand-in can: raises BeforeCompile, puts the given
        /// providers and asks every provider put since then for its code. No compiler reads the
        /// code; the messages its pragmas carry are returned.
        /// </summary>
        internal List<IMessage> Compile(Guid applicationGuid, IEnumerable<ILanguageModelProvider> objectProviders)
        {
            int nFirst = providers.Count;
            BeforeCompile?.Invoke(this, new CompileEventArgs(applicationGuid));
            foreach (ILanguageModelProvider provider in objectProviders)
            {
                PutLanguageModel(provider, false);
            }
            var messages = new List<IMessage>();
            foreach (ILanguageModelProvider provider in providers.GetRange(nFirst, providers.Count - nFirst))
            {
                foreach (Match match in MessagePragma.Matches(provider.GetLanguageModel() ?? string.Empty))
                {
                    Severity severity = match.Groups[3].Value == "error" ? Severity.Error : match.Groups[3].Value == "warning" ? Severity.Warning : Severity.Information;
                    string stText = WebUtility.HtmlDecode(Regex.Replace(match.Groups[4].Value, @"\$(.)", "$1"));
                    messages.Add(match.Groups[1].Success
                        ? new HostMessage(severity, stText, new Guid(match.Groups[1].Value), long.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture), 0)
                        : new HostMessage(severity, stText));
                }
            }
            return messages;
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
