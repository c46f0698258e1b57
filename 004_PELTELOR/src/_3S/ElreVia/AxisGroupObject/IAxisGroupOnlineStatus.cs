namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// The state of one axis group as the controller reports it.
    /// </summary>
    public interface IAxisGroupOnlineStatus
    {
        bool IsValid { get; }

        AxisGroupState GroupState { get; }

        AxisGroupLicenseState LicenseState { get; }
    }
}
