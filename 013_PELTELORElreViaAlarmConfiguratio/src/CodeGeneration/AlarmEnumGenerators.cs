using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.VisuUtilities;

namespace _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration
{
    /// <summary>
    /// Generates an enumeration of the alarm objects: a member for each, whose value is the id
    /// that generated code uses for it.
    /// </summary>
    internal abstract class AlarmEnumGeneratorBase
    {
        protected readonly HelperFBsContextBase _context;

        protected AlarmEnumGeneratorBase(HelperFBsContextBase context)
        {
            _context = context;
        }

        internal abstract string EnumName { get; }

        protected abstract IEnumerable<KeyValuePair<string, long>> Members { get; }

        /// <summary>The member for an alarm ID, e.g. "ID_7" for "7".</summary>
        internal string GetEnumMemberName(string stAlarmId)
        {
            // The underscore is added before the conversion, so the member always starts with
            // "ID_".
            return "ID" + LanguageModelUtils.MakeIdentifierString("_" + stAlarmId);
        }

        internal string GenerateCode(List<List<string>> codeTables)
        {
            List<KeyValuePair<string, long>> members = Members.ToList();
            // An enumeration may not be empty, so a lone NONE member with 65535, the largest UINT,
            // takes the place of the members.
            if (members.Count == 0)
                members.Add(new KeyValuePair<string, long>("NONE", ushort.MaxValue));
            // Member values must fit UINT, 0 to 65535. E.g. two members give "TYPE X :", "(",
            // "\tID_1 := 0,", "\tID_2 := 1", ") UINT;", "END_TYPE".
            string stDeclaration = string.Format("{0}{{attribute 'qualified_only'}}\r\n{{attribute 'strict'}}\r\nTYPE {1} :\r\n(\r\n\t{2}\r\n) UINT;\r\nEND_TYPE\r\n",
                _context.CommonAttributes, EnumName, string.Join(",\r\n\t", members.Select(m => string.Format("{0} := {1}", m.Key, m.Value))));
            // The declaration ends with CRLF, so its last line in the table is empty.
            codeTables.Add(new List<string>(stDeclaration.Split(new[] { "\r\n" }, StringSplitOptions.None)));

            var writer = new StringWriter();
            // Disposing the XML writer flushes it, so the StringWriter is complete before it is
            // read.
            using (var xml = new XmlTextWriter(writer))
            {
                xml.WriteStartElement("type");
                // A name-based version-5 GUID from the plug-in, the object and the enum name: it
                // stays the same between generations unless one of these changes, e.g. the enum is
                // renamed.
                xml.WriteAttributeString("id", GuidHelper.CreateNameBasedGuid(AlarmConfigurationSTCodeGenerator.PLUGIN_GUID, _context.Object.MetaObject.ObjectGuid, EnumName, GuidHelper.UUIDVersion.Version5).ToString());
                xml.WriteAttributeString("name", EnumName);
                xml.WriteStartElement("interface");
                // The same declaration text as the one added to the code tables.
                xml.WriteString(stDeclaration);
                xml.WriteEndElement();
                xml.WriteEndElement();
            }
            return writer.ToString();
        }

        protected static string Identifier(string stName)
        {
            return LanguageModelUtils.MakeIdentifierString(stName);
        }
    }

    /// <summary>
    /// The alarm ids of an alarm group: its own alarms from 0, then the alarms of each template
    /// instance in the order of the instances.
    /// </summary>
    internal sealed class AlarmEnumGenerator : AlarmEnumGeneratorBase
    {
        private readonly List<AlarmGroupTemplateInstance> _templateInstances;

        internal AlarmEnumGenerator(AlarmGroupHelperFBsContextSimple context, List<AlarmGroupTemplateInstance> templateInstances)
            : base(context)
        {
            // A null list counts as no template instances.
            _templateInstances = templateInstances ?? new List<AlarmGroupTemplateInstance>();
        }

        internal override string EnumName
        {
            get { return string.Format("__Alm_{0}_AlarmIDs", Identifier(_context.Object.MetaObject.Name)); }
        }

        internal string GetAlarmTemplateInstanceEnumName(AlarmGroupTemplateInstance instance, IAlarm alarm)
        {
            // The instance's enum name comes first, so the same alarm ID in two instances gives
            // two distinct members.
            return instance.TemplateInstanceEnumName + "_" + GetEnumMemberName(alarm.ID);
        }

        protected override IEnumerable<KeyValuePair<string, long>> Members
        {
            get
            {
                // Numbering runs on from the group's own alarms into the instances without
                // restarting: with three own alarms and one instance of two, the instance alarms
                // get 3 and 4.
                long lId = 0;
                foreach (IAlarm alarm in ((AlarmGroupHelperFBsContextSimple)_context).AlarmGroup.AlarmsFast)
                    yield return new KeyValuePair<string, long>(GetEnumMemberName(alarm.ID), lId++);
                // An instance without an alarm list adds no members and takes no ids.
                foreach (AlarmGroupTemplateInstance instance in _templateInstances.Where(i => i.Alarms != null))
                {
                    foreach (IAlarm alarm in instance.Alarms)
                        yield return new KeyValuePair<string, long>(GetAlarmTemplateInstanceEnumName(instance, alarm), lId++);
                }
            }
        }
    }

    /// <summary>The alarm ids of an alarm group template, from 0, local to each of its instances.</summary>
    internal sealed class AlarmEnumGeneratorTemplate : AlarmEnumGeneratorBase
    {
        internal AlarmEnumGeneratorTemplate(AlarmGroupHelperFBsContextSimple context)
            : base(context)
        {
        }

        internal override string EnumName
        {
            get { return string.Format("__Alm_{0}_TemplateAlarmIDs", Identifier(_context.Object.MetaObject.Name)); }
        }

        protected override IEnumerable<KeyValuePair<string, long>> Members
        {
            // Ids are the positions in AlarmsFast, so reordering the alarms renumbers them.
            get { return ((AlarmGroupHelperFBsContextSimple)_context).AlarmGroup.AlarmsFast.Select((a, i) => new KeyValuePair<string, long>(GetEnumMemberName(a.ID), i)); }
        }
    }

    /// <summary>The alarm groups of a configuration by their place in the configuration's group array.</summary>
    internal sealed class AlarmGroupEnumGenerator : AlarmEnumGeneratorBase
    {
        private readonly AlarmGroupObject[] _alarmGroups;

        internal AlarmGroupEnumGenerator(AlarmConfigurationHelperFBsContext context, AlarmGroupObject[] alarmGroups)
            : base(context)
        {
            _alarmGroups = alarmGroups ?? new AlarmGroupObject[0];
        }

        internal override string EnumName
        {
            get { return "__Alm_AlarmGroups"; }
        }

        internal string GetEnumMemberName(AbstractAlarmGroupObject alarmGroup)
        {
            return Identifier(alarmGroup.MetaObject.Name);
        }

        protected override IEnumerable<KeyValuePair<string, long>> Members
        {
            // The value is the index in the array passed in, so it follows that array's order.
            get { return _alarmGroups.Select((g, i) => new KeyValuePair<string, long>(GetEnumMemberName(g), i)); }
        }
    }

    /// <summary>The alarm groups of a configuration by their internal ids.</summary>
    internal sealed class AlarmGroupInternalEnumGenerator : AlarmEnumGeneratorBase
    {
        private readonly AlarmGroupObject[] _alarmGroups;

        internal AlarmGroupInternalEnumGenerator(AlarmConfigurationHelperFBsContext context, AlarmGroupObject[] alarmGroups)
            : base(context)
        {
            _alarmGroups = alarmGroups ?? new AlarmGroupObject[0];
        }

        internal override string EnumName
        {
            get { return "__Alm_AlarmGroupInternalIDs"; }
        }

        protected override IEnumerable<KeyValuePair<string, long>> Members
        {
            // Values are the groups' own internal ids, not positions.
            get { return _alarmGroups.Select(g => new KeyValuePair<string, long>(Identifier(g.MetaObject.Name), g.InternalID)); }
        }
    }

    /// <summary>The used alarm classes by their internal ids; a class from a library is named with its namespace.</summary>
    internal sealed class AlarmClassInternalEnumGenerator : AlarmEnumGeneratorBase
    {
        private readonly AlarmClassObject[] _alarmClasses;
        private readonly string[] _namespaces;

        internal AlarmClassInternalEnumGenerator(AlarmConfigurationHelperFBsContext context, AlarmClassObject[] alarmClasses, string[] namespaces)
            : base(context)
        {
            _alarmClasses = alarmClasses ?? new AlarmClassObject[0];
            _namespaces = namespaces ?? new string[0];
        }

        internal override string EnumName
        {
            get { return "__Alm_AlarmClassInternalIDs"; }
        }

        protected override IEnumerable<KeyValuePair<string, long>> Members
        {
            get
            {
                // _namespaces runs parallel to _alarmClasses by index; a class with no entry, or a
                // null or empty one, keeps its plain name. E.g. namespace "Lib" and class "Err"
                // give the identifier made from "Lib_Err".
                return _alarmClasses.Select((c, i) => new KeyValuePair<string, long>(
                    Identifier(i < _namespaces.Length && !string.IsNullOrEmpty(_namespaces[i]) ? _namespaces[i] + "_" + c.MetaObject.Name : c.MetaObject.Name), c.InternalID));
            }
        }
    }
}
