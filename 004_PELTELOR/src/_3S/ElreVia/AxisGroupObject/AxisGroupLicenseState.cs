namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// The licence state of an axis group; the controller reports it as a qualified enumeration
    /// constant.
    /// </summary>
    public enum AxisGroupLicenseState
    {
        NotChecked,
        Unknown,
        LicenseMissing,
        EvaluationTimedOut,
        LicenseNotUsed,
    }
}
