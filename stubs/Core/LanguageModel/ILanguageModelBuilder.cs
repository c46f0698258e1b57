// Stand-in for the host IDE platform: the builder of generated code.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILanguageModelBuilder
    {
        ILanguageModel CreateLanguageModel(Guid applicationGuid, Guid deviceGuid, Guid objectGuid, string stName);
        ISequenceStatement2 CreateSequenceStatement(IToken token);
        ISequenceStatement2 CreateSequenceStatement(IToken token, List<IStatement> statements);
        IStatement CreatePragmaAttributeStatement(IToken token, string stAttribute, string stValue);
        IVariableDeclarationListStatement CreateVariableDeclarationListStatement(IToken token, VarFlag flag, ISequenceStatement2 declarations);
        IStatement CreatePOUDeclarationStatement(IToken token, Operator op, string stName, ICompiledType returnType, List<IVariableDeclarationListStatement> declarations, IExpression extends, List<IExpression> implements, SignatureFlag flags);
        ICompiledType CreateSimpleType(TypeClass typeClass);
        ICompiledType CreateComplexType(string stType, out IMessage message);
        IStatement CreateVariableDeclarationStatement(IToken token, string stName, ICompiledType type, IExpression initValue, IExpression address);
        ICompoAccessExpression CreateCompoAccessExpression(IToken token, IExpression left, IExpression right);
        IExpression CreateVariableExpression(IToken token, string stName);
        IStatement CreateCallStatement(IToken token, IExpression callee, IExpression instance, IExpression result, List<IAssignmentExpression> inputs, List<IAssignmentExpression> outputs);
        IAssignmentExpression CreateAssignmentExpression(IToken token, IExpression left, IExpression right);
        IExpression CreateLiteralExpression(IToken token, long lValue, TypeClass typeClass);
    }
}
