using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// Base of the alarm classes: how alarms of the class are archived, shown and acknowledged, and
    /// what runs when they come.
    /// </summary>
    public abstract class AbstractAlarmClassObject : AlarmConfigurationChildObject, IAlarmClassObject
    {
        private readonly List<IAlarmNotificationAction> _notificationActions = new List<IAlarmNotificationAction>();

        public bool Archiving { get; set; }

        public uint InternalID { get; set; }

        /// <summary>The font in which the alarms of the class are shown.</summary>
        public IAlarmFontDescription Font { get; set; } = new AlarmClass.AlarmFontDescription("Arial", 12f, 0);

        public IList<IAlarmNotificationAction> NotificationActions
        {
            get { return _notificationActions; }
        }

        public void RemoveNotificationActionAt(int nIndex)
        {
            _notificationActions.RemoveAt(nIndex);
        }

        /// <summary>The variables that the notification actions of the class write or call.</summary>
        internal IEnumerable<string> DetermineExpressions()
        {
            return _notificationActions.Select(a => a.Executable as string).Where(e => !string.IsNullOrWhiteSpace(e));
        }
    }

    [TypeGuid("{E6175318-4CA8-4A68-A0F4-369EEEB56EF2}")]
    public class AlarmClassObject : AbstractAlarmClassObject
    {
    }

    /// <summary>What an alarm class runs when an alarm of the class comes: a POU or variable.</summary>
    public class AlarmNotificationAction : IAlarmNotificationAction
    {
        public AlarmNotificationAction(string stExecutable)
        {
            Executable = stExecutable;
        }

        public object Executable { get; }
    }

    /// <summary>An alarm storage that writes the alarms into a database file on the controller.</summary>
    [TypeGuid("{A30A7A80-8C7D-4A67-8CA4-1C8C3F2193F5}")]
    public class DatabaseFileAlarmStorageObject : AlarmConfigurationChildObject, IDatabaseFileAlarmStorageObject
    {
    }
}
