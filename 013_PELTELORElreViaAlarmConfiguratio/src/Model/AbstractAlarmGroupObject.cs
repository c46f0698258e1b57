using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// An alarm group or alarm group template: its alarms, the deactivation of the whole group, the
    /// text list of its messages and the alarm storage it writes to. Its language model is the
    /// function block that the alarm manager of the controller runs.
    /// </summary>
    public abstract class AbstractAlarmGroupObject : AlarmConfigurationChildObject, IAlarmGroupObject4, ILanguageModelProvider, IArchivable
    {
        private readonly List<IAlarm> _alarms = new List<IAlarm>();

        public IAlarm[] Alarms
        {
            get { return _alarms.ToArray(); }
        }

        public IEnumerable<IAlarm> AlarmsFast
        {
            get { return _alarms; }
        }

        public string Deactivation { get; set; } = string.Empty;

        public int InternalID { get; set; }

        /// <summary>Name of the text list that holds the message texts of the alarms.</summary>
        public string TextListName { get; set; } = string.Empty;

        /// <summary>Name of the alarm storage the group writes to; empty for none.</summary>
        public string AlarmStorageName { get; set; } = string.Empty;

        internal LanguageModelData LanguageModelData { get; } = new LanguageModelData();

        public void AddAlarm(IAlarm alarm)
        {
            _alarms.Add(alarm);
        }

        public void RemoveAlarmAt(int nIndex)
        {
            _alarms.RemoveAt(nIndex);
        }

        /// <summary>All expressions of the group and its alarms.</summary>
        internal IEnumerable<string> DetermineExpressions()
        {
            IEnumerable<string> expressions = _alarms.OfType<Alarm>().SelectMany(a => a.DetermineExpressions());
            return string.IsNullOrWhiteSpace(Deactivation) ? expressions : expressions.Concat(new[] { Deactivation });
        }

        /// <summary>
        /// The storage the group writes to, or null when it has none; a named storage that is not in
        /// the project throws AlarmStorageNotFoundException.
        /// </summary>
        internal IAlarmStorageObject GetAlarmStorage(int nProjectHandle)
        {
            if (string.IsNullOrEmpty(AlarmStorageName))
                return null;
            foreach (Guid guid in APEnvironment.ObjectMgr.GetAllObjects(nProjectHandle, AlarmStorageName))
            {
                if (APEnvironment.ObjectMgr.GetObjectToRead(nProjectHandle, guid).Object is IAlarmStorageObject storage)
                    return storage;
            }
            throw new AlarmStorageNotFoundException(AlarmStorageName);
        }

        public abstract string GetLanguageModel();

        public void Archive(IArchiveWriter writer)
        {
            writer.Write("Deactivation", Deactivation);
            writer.Write("TextList", TextListName);
            writer.Write("Storage", AlarmStorageName);
            foreach (IAlarm alarm in _alarms)
            {
                var alarm4 = alarm as IAlarm4;
                writer.Write("Alarm", string.Join("|", alarm.ID, alarm.ObservationType?.Type, alarm.ObservationType?.Expression, alarm.Deactivation, alarm4?.FullAlarmClassName));
            }
        }
    }
}
