using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>An alarm group of an alarm configuration.</summary>
    [TypeGuid("{16E01D13-8DC5-4272-AAFD-6B718DF1D20B}")]
    public class AlarmGroupObject : AbstractAlarmGroupObject
    {
        public override string GetLanguageModel()
        {
            return new AlarmGroupSTCodeGenerator(this).GetLanguageModel(new List<List<string>>());
        }
    }

    /// <summary>
    /// A template of alarms for the variables of one type: every variable of that type in the
    /// application becomes an alarm instance whose alarms are the template's.
    /// </summary>
    [TypeGuid("{543F5C03-CBB0-4443-AD9F-47BAFAA4ED28}")]
    public class AlarmGroupTemplateObject : AbstractAlarmGroupObject, IAlarmGroupTemplateObject
    {
        public string InstanceForAlarmDefinition { get; set; } = "Instance";

        public string TypeForAlarmDefinition { get; set; } = string.Empty;

        /// <summary>Empty in the primary project; in a library project the library's id.</summary>
        public string GetLibraryNameSpace(int nProjectHandle, Guid applicationGuid)
        {
            IProject project = MetaObject == null ? null : APEnvironment.Engine.Projects.GetProjectByHandle(MetaObject.ProjectHandle);
            return project == null || project.Primary ? string.Empty : project.Id;
        }

        public override string GetLanguageModel()
        {
            return new AlarmGroupTemplateSTCodeGenerator(this).GetLanguageModel(new List<List<string>>());
        }
    }
}
