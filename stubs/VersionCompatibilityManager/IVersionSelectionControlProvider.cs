// Stand-in for the host IDE platform: a tab of the version selection of the project environment.
using System;

namespace _3S.ElreVia.VersionCompatibilityManager
{
    public interface IVersionSelectionControlProvider
    {
        string ProviderName { get; }
        object GetControl();
    }
}
