// Stand-in for the host IDE platform: how the device diagnosis checkbox is shown.

namespace _3S.ElreVia.DeviceObject
{
    public enum DiagnosisCheckboxMode
    {
        Default,
        AlwaysEnabled,
        AlwaysDisabled,
        HideCheckbox
    }
}
