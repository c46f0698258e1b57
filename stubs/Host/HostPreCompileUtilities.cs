// Stand-in for the host IDE platform: the precompile utilities: there is no compiler, so all precompile contexts are always present and empty, no type signature is found and no constant can be evaluated; the primitive types are the elementary IEC types.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.LanguageModelUtilities;

namespace _3S.ElreVia.Host
{
    public class HostPreCompileUtilities : IPreCompileUtilities6
    {
        public IEvaluationContext CreateContext(Guid applicationGuid, Guid objectGuid)
        {
            return new HostEvaluationContext();
        }

        public IEvaluationContext CreateContext2(int nProjectHandle, int nPrimaryProjectHandle, Guid objectGuid)
        {
            return new HostEvaluationContext();
        }

        public IEvaluationContext GetContextFromSignature(int nProjectHandle, ISignature signature)
        {
            return new HostEvaluationContext();
        }

        public IConstantEvaluator CreateConstantEvaluator(IEvaluationContext context)
        {
            return new HostConstantEvaluator();
        }

        public ISignature2 FindTypeSignature2(IEvaluationContext context, string stType)
        {
            return null;
        }

        public bool IsPrimitiveType(IType type)
        {
            switch (type.Class)
            {
                case TypeClass.Array:
                case TypeClass.FunctionBlock:
                case TypeClass.Program:
                case TypeClass.Struct:
                    return false;
                default:
                    return true;
            }
        }

        public ILibInfo CreateLibInfo()
        {
            return new HostLibInfo();
        }

        public void EnforcePresenceOfAllPreCompileContexts(IProgressCallback callback)
        {
            // The empty contexts are always present: there is nothing to precompile.
        }
    }
}
