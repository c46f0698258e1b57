using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// How an alarm watches its expression. An event is raised by the application code; an event
    /// change is the same kind, raised when the watched value changes.
    /// </summary>
    public enum ObservationType
    {
        Digital,
        UpperLimit,
        LowerLimit,
        InsideRange,
        OutsideRange,
        Change,
        Event,
        EventChange = Event,
    }

    public interface IObservationType
    {
        ObservationType Type { get; }

        /// <summary>The watched expression.</summary>
        string Expression { get; }
    }

    /// <summary>
    /// A limit or range observation: the watched expression against a lower and an upper bound
    /// with a hysteresis.
    /// </summary>
    public interface IAreaObservation : IObservationType
    {
        string LowerBound { get; }

        string UpperBound { get; }

        string Hysteresis { get; }
    }

    /// <summary>One alarm of an alarm group.</summary>
    public interface IAlarm
    {
        string ID { get; }

        IObservationType ObservationType { get; }

        /// <summary>Expression that switches the alarm off while it is TRUE; empty for none.</summary>
        string Deactivation { get; }

        /// <summary>The alarm class of the alarm in the project; throws AlarmClassNotFoundException.</summary>
        IAlarmClassObject GetAlarmClass(int nProjectHandle);
    }

    public interface IAlarm3 : IAlarm
    {
        int CountLatchVariables { get; }

        int CountMessages { get; }

        /// <summary>The text-list ID of message iMessage (1 is the first).</summary>
        string GetMessageID(int iMessage);
    }

    public interface IAlarm4 : IAlarm3
    {
        /// <summary>The class name with the namespace of its library, if any.</summary>
        string FullAlarmClassName { get; }

        IAlarmClassObject GetAlarmClass2(int nProjectHandle, Guid applicationGuid);
    }

    public interface IAlarmGroupObject : IObject
    {
        IAlarm[] Alarms { get; }

        string Deactivation { get; }

        int InternalID { get; }
    }

    public interface IAlarmGroupObject4 : IAlarmGroupObject
    {
        IEnumerable<IAlarm> AlarmsFast { get; }
    }

    public interface IAlarmClassTemplateObject : IObject
    {
    }

    public interface IAlarmNotificationAction
    {
        /// <summary>What the action runs: a POU or variable name.</summary>
        object Executable { get; }
    }

    public interface IAlarmStorageObject : IObject
    {
    }

    public interface IDatabaseFileAlarmStorageObject : IAlarmStorageObject
    {
    }

    public interface IAlarmConfigurationObject : IObject
    {
    }

    public interface IAlarmConfigurationObject3 : IAlarmConfigurationObject
    {
        IAlarmInstanceManager AlarmInstanceManager { get; }

        IAlarmInstanceManager CreateAlarmInstanceManager();

        bool GlobalUniqueAlarmIds { get; }
    }

    public interface IAlarmConfigurationObject4 : IAlarmConfigurationObject3
    {
        bool StorageTaskActive { get; set; }

        int StorageTaskInterval { get; set; }

        int StorageTaskPriority { get; set; }

        bool ChangeStateToNormal { get; set; }

        bool AssignInactiveTimestamps { get; set; }
    }

    /// <summary>
    /// The type an alarm group template is declared for: its type name and the library it comes
    /// from.
    /// </summary>
    public interface IAlarmGroupTemplateObjectTypeDefinition
    {
        string LybrarieId { get; }

        string TypeName { get; }
    }

    public interface IAlarmFontDescription
    {
        string Name { get; }

        float Size { get; }

        int Style { get; }
    }

    public interface IImagePoolItemDescription
    {
        string ImageID { get; }

        string FileName { get; }

        ImagePool.IImagePoolItem Item { get; }

        IAlarmClassObject ReferencingAlarmClass { get; }
    }

    public interface IReferencedImagePool
    {
        bool ContainsImage(string stImageId);

        void Add(ImagePool.IImagePoolItem item, IAlarmClassObject referencingAlarmClass);

        void AddItemsIfNotExisting(IReferencedImagePool other);

        string ImagePoolName { get; }

        ImagePool.IImagePoolObject ImagePool { get; }

        ICollection<IImagePoolItemDescription> ImagePoolItems { get; }
    }

    /// <summary>Versions of the alarm storage format.</summary>
    public enum EAlarmStorageVersions
    {
        Version1 = 1,
    }

    public class AlarmClassNotFoundException : Exception
    {
        public AlarmClassNotFoundException(string stAlarmClass)
            : base(stAlarmClass)
        {
        }
    }

    public class AlarmStorageNotFoundException : Exception
    {
        public AlarmStorageNotFoundException(string stAlarmStorage)
            : base(stAlarmStorage)
        {
        }
    }
}
