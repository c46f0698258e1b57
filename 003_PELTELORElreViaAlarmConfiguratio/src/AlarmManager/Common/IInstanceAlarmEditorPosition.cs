namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Common
{
    /// <summary>The cell of the alarm instance table a change was made in: the instance's unique id and the column.</summary>
    internal interface IInstanceAlarmEditorPosition
    {
        int Id { get; }

        int Column { get; }
    }
}
