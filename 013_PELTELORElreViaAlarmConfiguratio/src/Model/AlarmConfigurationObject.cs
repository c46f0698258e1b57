/*
 * Holds the settings of an alarm configuration and builds two outputs from them: a language model,
 * via AlarmConfigurationSTCodeGenerator, and an XML description for the controller. The
 * description gathers the configuration's alarm groups and the alarm classes their alarms use,
 * including, once an instance manager exists, the classes used by templates of alarm instances
 * that create alarms. The instance manager is created on demand and kept. The storage-task
 * settings are plain properties; their ranges are checked elsewhere by AlarmSettingsCheck.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// The alarm configuration of an application: its alarm groups, classes and storage are its
    /// children; it holds the alarm instances, the settings of the storage task and the counter of
    /// the internal ids of its alarm objects.
    /// </summary>
    [TypeGuid("{ED7CCC28-5CA1-49BE-A2E3-F581F67274FF}")]
    public class AlarmConfigurationObject : IAlarmConfigurationObject4, ILanguageModelProvider
    {
        /// <summary>Alarm ids are UINT on the controller.</summary>
        internal const int MAX_INTERNAL_ID = ushort.MaxValue;

        /// <summary>
        /// Stays null until CreateAlarmInstanceManager runs, so AlarmInstanceManager returns null
        /// before then and DetermineUsedAlarmClasses then skips instance alarms.
        /// </summary>
        private AlarmInstanceManager _alarmInstanceManager;

        public IMetaObject MetaObject { get; set; }

        public bool CanRename
        {
            get { return true; }
        }

        public IAlarmInstanceManager AlarmInstanceManager
        {
            get { return _alarmInstanceManager; }
        }

        /// <summary>
        /// Creates the manager on the first call only; later calls return that same object.
        /// </summary>
        public IAlarmInstanceManager CreateAlarmInstanceManager()
        {
            if (_alarmInstanceManager == null)
                _alarmInstanceManager = new AlarmInstanceManager(this);
            return _alarmInstanceManager;
        }

        public bool GlobalUniqueAlarmIds { get; set; }

        public bool StorageTaskActive { get; set; }

        /// <summary>
        /// Defaults to 100 ms, inside the range of 1 to 999 that AlarmSettingsCheck accepts; the
        /// setter itself does not check.
        /// </summary>
        public int StorageTaskInterval { get; set; } = 100;

        /// <summary>
        /// Defaults to 31, the highest priority AlarmSettingsCheck accepts (range 0 to 31).
        /// </summary>
        public int StorageTaskPriority { get; set; } = 31;

        public bool ChangeStateToNormal { get; set; }

        public bool AssignInactiveTimestamps { get; set; }

        /// <summary>The last internal id given to an alarm object of this configuration.</summary>
        internal int LastInternalID { get; set; }

        /// <summary>True once more internal ids were needed than the controller can tell apart.</summary>
        internal bool IdGenOverflow { get; set; }

        /// <summary>
        /// Created once with the object, so its ids stay the same for every generation from this
        /// instance.
        /// </summary>
        internal LanguageModelData LanguageModelData { get; } = new LanguageModelData();

        /// <summary>
        /// Uses the object's guid, or Guid.Empty when no MetaObject is set.
        /// </summary>
        internal string MessageGuidPragma
        {
            get { return string.Format("{{messageguid '{0}'}}", MetaObject != null ? MetaObject.ObjectGuid : Guid.Empty); }
        }

        public string GetLanguageModel()
        {
            return new AlarmConfigurationSTCodeGenerator(this, false, false).GetLanguageModel();
        }

        /// <summary>
        /// The description of the alarm configuration that goes to the controller with the
        /// application: its classes, groups with their alarms, and storage settings.
        /// </summary>
        internal string GetAlarmConfigurationDescription()
        {
            AlarmGroupObject[] groups;
            AlarmGroupTemplateObject[] templates;
            // Needs MetaObject to be set; a null MetaObject throws here.
            AlarmObjectUtilities.FillAlarmGroupObjects(MetaObject.ProjectHandle, MetaObject.ObjectGuid, out groups, out templates);
            IEnumerable<AlarmClassObject> classes;
            IEnumerable<string> namespaces;
            // Each class appears at most once, in the order its first alarm was met.
            AlarmObjectUtilities.DetermineUsedAlarmClasses(groups, this, out classes, out namespaces);

            var writer = new StringWriter();
            // The XML writer is disposed at the end of the using block, before writer.ToString, so
            // the buffered output is flushed into the StringWriter first.
            using (var xml = new XmlTextWriter(writer) { Formatting = Formatting.Indented })
            {
                xml.WriteStartElement("AlarmConfiguration");
                xml.WriteAttributeString("name", MetaObject.Name);
                // bool.ToString yields "True" or "False".
                xml.WriteAttributeString("storageTask", StorageTaskActive.ToString());
                xml.WriteStartElement("AlarmClasses");
                foreach (AlarmClassObject alarmClass in classes)
                {
                    xml.WriteStartElement("AlarmClass");
                    xml.WriteAttributeString("name", alarmClass.MetaObject.Name);
                    xml.WriteAttributeString("id", alarmClass.InternalID.ToString());
                    xml.WriteAttributeString("archiving", alarmClass.Archiving.ToString());
                    xml.WriteAttributeString("font", alarmClass.Font.ToString());
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
                xml.WriteStartElement("AlarmGroups");
                foreach (AlarmGroupObject group in groups)
                {
                    xml.WriteStartElement("AlarmGroup");
                    xml.WriteAttributeString("name", group.MetaObject.Name);
                    xml.WriteAttributeString("id", group.InternalID.ToString());
                    xml.WriteAttributeString("textList", group.TextListName);
                    foreach (IAlarm alarm in group.AlarmsFast)
                    {
                        xml.WriteStartElement("Alarm");
                        xml.WriteAttributeString("id", alarm.ID);
                        // An alarm without an observation type passes a null value here.
                        xml.WriteAttributeString("observation", alarm.ObservationType?.Type.ToString());
                        // Alarms that are not IAlarm4 pass a null class name.
                        xml.WriteAttributeString("class", (alarm as IAlarm4)?.FullAlarmClassName);
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
                // Closes the AlarmConfiguration root element.
                xml.WriteEndElement();
            }
            return writer.ToString();
        }
    }
}
