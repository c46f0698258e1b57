using System;

namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// The online state of the axis groups of the logged-in applications.
    /// </summary>
    public interface IAxisGroupOnlineAccess
    {
        IAxisGroupOnlineStatus GetInfo(Guid gdObj);
    }
}
