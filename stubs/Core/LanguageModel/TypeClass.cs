// Stand-in for the host IDE platform: the class of an IEC data type.

namespace _3S.ElreVia.Core.LanguageModel
{
    public enum TypeClass
    {
        Bool,
        Bit,
        Int,
        DInt,
        DWord,
        Word,
        LReal,
        Lreal = LReal,
        Time,
        LInt,
        Duration,
        UInt,
        UDInt,
        Date,
        ULInt,
        Simple,
        Array,
        FunctionBlock,
        Program,
        Struct,
        SInt,
        USInt,
        Byte,
        LWord,
        Real,
        String,
        UnknownNonFloat,
        Userdef,
    }
}
