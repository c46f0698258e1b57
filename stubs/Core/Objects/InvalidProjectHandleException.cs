// Stand-in for the host IDE platform: thrown for a project handle that no open project has.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class InvalidProjectHandleException : ArgumentException
    {
        public InvalidProjectHandleException(string stMessage)
            : base(stMessage)
        {
        }
    }
}
