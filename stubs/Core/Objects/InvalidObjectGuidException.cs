// Stand-in for the host IDE platform: thrown for an object Guid that the project does not hold.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class InvalidObjectGuidException : ArgumentException
    {
        public InvalidObjectGuidException(string stMessage)
            : base(stMessage)
        {
        }
    }
}
