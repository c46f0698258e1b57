using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    public interface IAlarmClassObject : IObject
    {
        /// <summary>Alarms of this class are written into the alarm storage.</summary>
        bool Archiving { get; }
    }
}
