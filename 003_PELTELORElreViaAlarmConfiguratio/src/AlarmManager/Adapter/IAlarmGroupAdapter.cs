using System.Drawing;
using _3S.ElreVia.AlarmConfigurationObjects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Adapter
{
    /// <summary>What a cell of the alarm instance table shows of an alarm group: its name, icon and whether it exists.</summary>
    internal interface IAlarmGroupAdapter
    {
        string Name { get; }

        bool Available { get; }

        Icon Icon { get; }
    }

    /// <summary>An alarm group template shown in the table; the cell's value when the template column is edited.</summary>
    internal interface IAlarmGroupTemplateAdapter : IAlarmGroupAdapter
    {
        IAlarmGroupTemplateObject AlarmGroupTemplateObject { get; }
    }

    /// <summary>The alarm group of an instance that is not in the configuration.</summary>
    internal sealed class NotFoundAlarmGroupAdapter : IAlarmGroupAdapter
    {
        public string Name
        {
            get { return Strings.NoFound_Text; }
        }

        public bool Available
        {
            get { return false; }
        }

        public Icon Icon
        {
            get { return null; }
        }
    }

    /// <summary>The template of an instance that is in no project any more.</summary>
    internal sealed class NotExistingAlarmGroupTemplateAdapter : IAlarmGroupTemplateAdapter
    {
        public string Name
        {
            get { return Strings.NotExisting; }
        }

        public bool Available
        {
            get { return false; }
        }

        public Icon Icon
        {
            get { return null; }
        }

        public IAlarmGroupTemplateObject AlarmGroupTemplateObject
        {
            get { return null; }
        }
    }
}
