// Stand-in for the host IDE platform: the kind of a POU declaration.

namespace _3S.ElreVia.Core.LanguageModel
{
    public enum Operator
    {
        PROGRAM,
        FUNC,
        IncreaseByOne,
        Conversion,
        MethodCall,
        Call,
        FBInstanceCall,
        None,
        FunctionBlock,
        FBDecl = FunctionBlock,
        Interface,
        Enum,
        SInt,
        USInt,
        Int,
        UInt,
        DInt,
        UDInt,
        LInt,
        ULInt,
        Byte,
        Word,
        DWord,
        LWord,
    }
}
