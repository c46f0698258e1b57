// Stand-in for the host IDE platform: tells whether a parameter of a connector is hidden in the editor.

namespace _3S.ElreVia.DeviceEditor
{
    public delegate bool HideParameterDelegate(int nParameterId, string[] componentPath);
}
