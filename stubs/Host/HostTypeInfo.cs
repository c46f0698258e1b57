// Stand-in for the host IDE platform: sorts the IEC type classes into booleans, reals, numbers and strings.
using System.Linq;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostTypeInfo : ITypeInfo
    {
        public bool IsBoolean(TypeClass typeClass)
        {
            return typeClass == TypeClass.Bool;
        }

        public bool IsReal(TypeClass typeClass)
        {
            return typeClass == TypeClass.Real || typeClass == TypeClass.LReal;
        }

        public bool IsNumber(TypeClass typeClass)
        {
            return IsReal(typeClass) || new[]
            {
                TypeClass.SInt, TypeClass.USInt, TypeClass.Int, TypeClass.UInt, TypeClass.DInt, TypeClass.UDInt, TypeClass.LInt, TypeClass.ULInt,
                TypeClass.Byte, TypeClass.Word, TypeClass.DWord, TypeClass.LWord,
            }.Contains(typeClass);
        }

        public bool IsString(TypeClass typeClass)
        {
            return typeClass == TypeClass.String;
        }
    }
}
