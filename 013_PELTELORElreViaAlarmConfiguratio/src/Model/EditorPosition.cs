namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// Positions inside the alarm objects that compile messages and refactoring point at. The small
    /// values are fixed places of an object; an embedded subelement with its row and column is encoded
    /// above them by <see cref="EditorPositionCalculator"/>.
    /// </summary>
    public enum EditorPosition : long
    {
        LineColInvalid = 100,
        AlarmGroupDeactivator = 101,
        AlarmGroupDefaultAlarmClass = 102,
        LineColAlmStorage = 110,
        LineColAlmClasses = 111,
        LineColAlmGroup = 112,
    }

    /// <summary>
    /// The embedded parts of the alarm objects that have rows.
    /// </summary>
    public enum EmbeddedSubelement
    {
        Defaults = 1,
        AlarmTypeValue,
        NotificationActionRow,
        LastNotificationActionRow,
        AlarmInstanceItems,
        AlarmTask,
    }

    /// <summary>
    /// The properties of an alarm that a message can point at.
    /// </summary>
    public enum AlarmProperty
    {
        ID,
    }
}
