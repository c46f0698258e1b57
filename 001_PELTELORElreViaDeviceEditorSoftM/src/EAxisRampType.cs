namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Velocity ramp of an axis, as held in its RAMPTYPE parameter (0 trapezoid, 1 sin²).
    /// </summary>
    public enum EAxisRampType
    {
        TRAPEZOID = 0,
        SIN_SQUARED = 1,
        QUADRATIC = 2,
        QUADRATIC_SMOOTH = 3
    }
}
