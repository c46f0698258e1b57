using System;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    public interface IAlarmGroupTemplateObject : IObject
    {
        /// <summary>Name of the member through which the template reaches the instance variable.</summary>
        string InstanceForAlarmDefinition { get; }

        /// <summary>Type of the variables that instantiate the template.</summary>
        string TypeForAlarmDefinition { get; }

        /// <summary>The namespace of the library that holds the template; empty in the project itself.</summary>
        string GetLibraryNameSpace(int nProjectHandle, Guid applicationGuid);
    }
}
