namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// A project object of SoftMotion (axis group, cam, ...). Adding, changing or removing one
    /// below a device switches SoftMotion on for that device where it is possible.
    /// </summary>
    public interface ISoftMotionObject
    {
        string FBInstanceName { get; }
    }
}
