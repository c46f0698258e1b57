namespace _3S.ElreVia.AlarmConfigurationObjects
{
    public interface IAlarmGroupTemplateObject
    {
    }
}
