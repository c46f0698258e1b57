using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration
{
    /// <summary>
    /// Generates a helper function block of an alarm group: one method that answers for each
    /// alarm id it concerns. The alarm group's alarms get an instance of the block. For a template
    /// the block reaches the instance variable through a reference and is told the alarm count.
    /// </summary>
    internal abstract class AlarmHelperFBGenerator : OriginalDataSourceTypeGenerator
    {
        protected readonly AlarmGroupHelperFBsContext _context;

        protected AlarmHelperFBGenerator(AlarmGroupHelperFBsContext context)
        {
            _context = context;
        }

        protected abstract string Kind { get; }

        protected abstract string MethodName { get; }

        protected abstract string MethodReturnType { get; }

        protected virtual string MethodInputs
        {
            get { return string.Empty; }
        }

        protected virtual string FbVariables
        {
            get { return string.Empty; }
        }

        protected abstract IEnumerable<IAlarm> RelevantAlarms { get; }

        /// <summary>The statements of the CASE branch of one alarm.</summary>
        protected abstract string Branch(IAlarm alarm);

        protected virtual bool IsTemplate
        {
            get { return false; }
        }

        internal string FbName
        {
            // Only spaces are replaced, e.g. "Tank 1" with Deactivator gives
            // "__Alm_Tank_1_Deactivator".
            get { return string.Format("__Alm_{0}_{1}", _context.Object.MetaObject.Name.Replace(' ', '_'), Kind); }
        }

        internal bool ContainsCode
        {
            // With no relevant alarm the block has no code, and the deactivator is then neither
            // generated nor instantiated.
            get { return RelevantAlarms.Any(); }
        }

        internal string GenerateCode(List<List<string>> codeTables)
        {
            Guid pouGuid = NameBasedGuid(FbName);
            var writer = new StringWriter();
            using (var xml = new XmlTextWriter(writer))
            {
                xml.WriteStartElement("pou");
                xml.WriteAttributeString("id", pouGuid.ToString());
                xml.WriteAttributeString("name", FbName);
                xml.WriteStartElement("interface");
                xml.WriteString(CompatibilityDataserverHiddenItemAttribute);
                xml.WriteString(Utils.AttributeNoPrecompileChecks);
                xml.WriteString(string.Format("{0}{1}FUNCTION_BLOCK {2}\r\n{3}VAR\r\n{4}END_VAR\r\n", CompatibilityOriginalDataserverTypeAttribute, _context.CommonAttributes, FbName, TemplateInputs, FbVariables));
                xml.WriteEndElement();
                xml.WriteStartElement("body");
                xml.WriteEndElement();
                xml.WriteEndElement();

                xml.WriteStartElement("method");
                // Adding the method name to the block name gives the method an id of its own,
                // apart from the block's id.
                xml.WriteAttributeString("id", NameBasedGuid(FbName + "." + MethodName).ToString());
                xml.WriteAttributeString("pou-id", pouGuid.ToString());
                xml.WriteAttributeString("name", MethodName);
                xml.WriteStartElement("interface");
                xml.WriteString(string.Format("{0}METHOD {1} : {2}\r\nVAR_INPUT\r\n\tuiID : AlarmManager.ALARM_ID;\r\n{3}END_VAR\r\n", _context.MessageGuidPragma, MethodName, MethodReturnType, MethodInputs));
                xml.WriteEndElement();
                var implementation = new StringBuilder();
                // An id for which no branch exists returns the method's unassigned result.
                implementation.AppendLine("CASE uiID OF");
                foreach (IAlarm alarm in RelevantAlarms)
                {
                    implementation.AppendLine(string.Format("{0}.{1}:", _context.Enum.EnumName, _context.Enum.GetEnumMemberName(alarm.ID)));
                    implementation.AppendLine(Utils.GetErrorPositionPragma(alarm, AlarmProperty.ID) + Branch(alarm));
                }
                implementation.AppendLine("END_CASE");
                Utils.AddMethodImplementation(implementation.ToString(), xml, codeTables);
                xml.WriteEndElement();
            }
            return writer.ToString();
        }

        private string TemplateInputs
        {
            get
            {
                var template = _context.Object as IAlarmGroupTemplateObject;
                // Template inputs are written only when the generator is a template one and the
                // object really is a template.
                if (!IsTemplate || template == null)
                    return string.Empty;
                // The inputs are the reference to the instance the alarms are defined on, the
                // optional path input, and the count of alarms.
                return string.Format("VAR_INPUT\r\n\t{0} : REFERENCE TO {1};\r\n{2}\t{3} : UINT;\r\nEND_VAR\r\n", template.InstanceForAlarmDefinition, template.TypeForAlarmDefinition,
                    TemplateInstancePathInput(template.InstanceForAlarmDefinition), AlarmGroupTemplateSTCodeGenerator.FILL_ALARMS_COUNT_ALARMS);
            }
        }

        protected virtual string TemplateInstancePathInput(string stInstance)
        {
            return string.Empty;
        }

        private Guid NameBasedGuid(string stName)
        {
            return GuidHelper.CreateNameBasedGuid(AlarmConfigurationSTCodeGenerator.PLUGIN_GUID, _context.Object.MetaObject.ObjectGuid, stName, GuidHelper.UUIDVersion.Version5);
        }

        protected IEnumerable<IAlarm> Alarms
        {
            // The cast throws InvalidCastException if the object is not an
            // AbstractAlarmGroupObject.
            get { return ((AbstractAlarmGroupObject)_context.Object).AlarmsFast; }
        }
    }

    /// <summary>Answers whether an alarm is switched off: by its own deactivation or the group's.</summary>
    internal class DeactivatorGeneratorBase : AlarmHelperFBGenerator
    {
        internal DeactivatorGeneratorBase(AlarmGroupHelperFBsContext context)
            : base(context)
        {
        }

        protected override string Kind => "Deactivator";

        protected override string MethodName => "IsDeactivated";

        protected override string MethodReturnType => "BOOL";

        private string GroupDeactivation
        {
            get { return ((AbstractAlarmGroupObject)_context.Object).Deactivation; }
        }

        protected override IEnumerable<IAlarm> RelevantAlarms
        {
            // A non-empty group deactivation makes every alarm of the group relevant.
            get { return Alarms.Where(a => !string.IsNullOrWhiteSpace(a.Deactivation) || !string.IsNullOrWhiteSpace(GroupDeactivation)); }
        }

        protected override string Branch(IAlarm alarm)
        {
            // Each condition is put in parentheses so that OR cannot bind into it, e.g. alarm "a
            // AND b" and group "c" give "(a AND b) OR (c)".
            IEnumerable<string> conditions = new[] { alarm.Deactivation, GroupDeactivation }.Where(d => !string.IsNullOrWhiteSpace(d)).Select(d => "(" + d + ")");
            return string.Format("\tIsDeactivated := {0};", string.Join(" OR ", conditions));
        }
    }

    internal sealed class DeactivatorGeneratorTemplate : DeactivatorGeneratorBase
    {
        internal DeactivatorGeneratorTemplate(AlarmGroupHelperFBsContext context)
            : base(context)
        {
        }

        protected override bool IsTemplate => true;
    }

    /// <summary>Evaluates the condition of the limit, range and digital alarms.</summary>
    internal class ExpressionEvaluatorGenerator : AlarmHelperFBGenerator
    {
        internal ExpressionEvaluatorGenerator(AlarmGroupHelperFBsContext context)
            : base(context)
        {
        }

        protected override string Kind => "ExpressionEvaluator";

        protected override string MethodName => "Evaluate";

        protected override string MethodReturnType => "BOOL";

        protected override IEnumerable<IAlarm> RelevantAlarms
        {
            // Alarms whose observation is not an Observation, or has no condition, get no branch;
            // Branch relies on this filter for its cast.
            get { return Alarms.Where(a => (a.ObservationType as Observation)?.Condition != null); }
        }

        protected override string Branch(IAlarm alarm)
        {
            return string.Format("\tEvaluate := {0};", ((Observation)alarm.ObservationType).Condition);
        }
    }

    internal sealed class ExpressionEvaluatorGeneratorAlarmTemplate : ExpressionEvaluatorGenerator
    {
        internal ExpressionEvaluatorGeneratorAlarmTemplate(AlarmGroupHelperFBsContext context)
            : base(context)
        {
        }

        protected override bool IsTemplate => true;
    }

    /// <summary>Tells whether the value a change alarm watches changed since the last call.</summary>
    internal class ChangeEvaluatorGenerator : AlarmHelperFBGenerator
    {
        internal ChangeEvaluatorGenerator(AlarmGroupHelperFBsContext context)
            : base(context)
        {
        }

        protected override string Kind => "ChangeEvaluator";

        protected override string MethodName => "HasChanged";

        protected override string MethodReturnType => "BOOL";

        protected override IEnumerable<IAlarm> RelevantAlarms
        {
            get { return Alarms.Where(a => a.ObservationType != null && a.ObservationType.Type == ObservationType.Change); }
        }

        protected override string FbVariables
        {
            // Each change alarm gets its own pair of previous-value and init variables, named
            // after its enum member.
            get { return string.Concat(RelevantAlarms.Select(a => string.Format("\t{0} : LREAL;\r\n\t{1} : BOOL;\r\n", Previous(a), Initialized(a)))); }
        }

        protected override string Branch(IAlarm alarm)
        {
            // Converting every watched value to LREAL lets one type of previous-value variable
            // serve all expressions.
            string stValue = string.Format("TO_LREAL({0})", alarm.ObservationType.Expression);
            // On the first call the init flag is FALSE, so HasChanged is FALSE and only the value
            // is stored. Example: a stored 3 and a current 5 give TRUE, and 5 is then stored.
            return string.Format("\tHasChanged := {1} AND {0} <> {2};\r\n\t{0} := {2};\r\n\t{1} := TRUE;", Previous(alarm), Initialized(alarm), stValue);
        }

        private string Previous(IAlarm alarm)
        {
            return "prev_" + _context.Enum.GetEnumMemberName(alarm.ID);
        }

        private string Initialized(IAlarm alarm)
        {
            return "init_" + _context.Enum.GetEnumMemberName(alarm.ID);
        }
    }

    internal sealed class ChangeEvaluatorGeneratorAlarmTemplate : ChangeEvaluatorGenerator
    {
        internal ChangeEvaluatorGeneratorAlarmTemplate(AlarmGroupHelperFBsContext context)
            : base(context)
        {
        }

        protected override bool IsTemplate => true;
    }

    /// <summary>Gives the values of the latch variables of an alarm as text, by latch number.</summary>
    internal class ValueProviderGenerator : AlarmHelperFBGenerator
    {
        internal ValueProviderGenerator(AlarmGroupHelperFBsContext context)
            : base(context)
        {
        }

        protected override string Kind => "ValueProvider";

        protected override string MethodName => "GetLatchValue";

        protected override string MethodReturnType => "STRING";

        protected override string MethodInputs => "\tiLatch : INT;\r\n";

        protected override IEnumerable<IAlarm> RelevantAlarms
        {
            // OfType skips IAlarm objects that are not Alarm, so Branch can cast to Alarm.
            get { return Alarms.OfType<Alarm>().Where(a => a.LatchVariables.Count > 0); }
        }

        protected override string Branch(IAlarm alarm)
        {
            // Latch numbers start at 1, e.g. latches x and y give "1: x" and "2: y". For any other
            // iLatch no branch assigns the result.
            IEnumerable<string> latches = ((Alarm)alarm).LatchVariables.Select((l, i) => string.Format("\t\t{0}: GetLatchValue := TO_STRING({1});", i + 1, l));
            return string.Format("\tCASE iLatch OF\r\n{0}\r\n\tEND_CASE", string.Join("\r\n", latches));
        }
    }

    internal sealed class ValueProviderAlarmTemplateGenerator : ValueProviderGenerator
    {
        internal ValueProviderAlarmTemplateGenerator(AlarmGroupHelperFBsContext context)
            : base(context)
        {
        }

        protected override bool IsTemplate => true;

        protected override string TemplateInstancePathInput(string stInstance)
        {
            // Example: instance "inst" gives the input "instPath".
            return string.Format("\t{0}Path : REFERENCE TO STRING;\r\n", stInstance);
        }
    }
}
