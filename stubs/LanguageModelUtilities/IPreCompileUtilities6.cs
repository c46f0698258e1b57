// Stand-in for the host IDE platform: works on the precompile information: evaluation contexts, constants, types, all contexts present.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.LanguageModelUtilities
{
    public interface IPreCompileUtilities6 : IPreCompileUtilities
    {
        IEvaluationContext CreateContext(Guid applicationGuid, Guid objectGuid);

        IEvaluationContext CreateContext2(int nProjectHandle, int nPrimaryProjectHandle, Guid objectGuid);

        IEvaluationContext GetContextFromSignature(int nProjectHandle, ISignature signature);

        IConstantEvaluator CreateConstantEvaluator(IEvaluationContext context);

        ISignature2 FindTypeSignature2(IEvaluationContext context, string stType);

        bool IsPrimitiveType(IType type);

        ILibInfo CreateLibInfo();

        void EnforcePresenceOfAllPreCompileContexts(IProgressCallback callback);
    }
}
