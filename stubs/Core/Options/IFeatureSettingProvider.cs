// Stand-in for the host IDE platform: a switch of the Features options, with its hooks.
using System;

namespace _3S.ElreVia.Core.Options
{
    public interface IFeatureSettingProvider
    {
        string Id { get; }

        Guid GroupProvider { get; }

        string Name { get; }

        string Description { get; }

        bool DefaultValue { get; }

        FeatureSettingAccess Access { get; }

        bool HookBeforeSet(bool bValue);

        void HookAfterSet(bool bValue);

        bool HookGet(bool bValue);
    }
}
