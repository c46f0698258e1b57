/*
 * Creates the host's clean-all command as a standard command, asking the component manager
 * singleton for an instance of the type registered under one fixed GUID.
 */
namespace Lorvolin.GMProgrammer.GMProjectSettings.SoftMotionOptionEditor
{
    using System;
    using _3S.ElreVia.Core.Commands;
    using _3S.ElreVia.Core.Components;

    internal static class APEnvironment
    {
        /// <summary>
        /// The type GUID under which the component manager looks up the clean-all command.
        /// </summary>
        internal static readonly Guid CleanAllCommandTypeGuid = new Guid("{024a0dc9-987d-42be-add4-5775c60d128a}");

        internal static IStandardCommand CreateCleanAllCommand()
        {
            return ComponentManager.Singleton.TryCreateInstance<IStandardCommand>(CleanAllCommandTypeGuid);
        }
    }
}
