using System;

namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// Helpers about an axis group for other plug-ins.
    /// </summary>
    public interface IAxisGroupHelper
    {
        Guid DetermineBusTask(IAxisGroupObject ag);
    }
}
