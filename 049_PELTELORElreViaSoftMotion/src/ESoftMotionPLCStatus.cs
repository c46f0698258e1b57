namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// SoftMotion support of a PLC device: none, switchable on by command, switched on (the
    /// general axis pool is there), or built in (a motion controller).
    /// </summary>
    public enum ESoftMotionPLCStatus
    {
        Disabled,
        Possible,
        Enabled,
        MotionPLC
    }
}
