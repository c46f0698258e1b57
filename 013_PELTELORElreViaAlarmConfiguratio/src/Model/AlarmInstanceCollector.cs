using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// Finds the alarm instances of an application in its compile context: each variable whose type
    /// an alarm group template is declared for.
    /// </summary>
    internal sealed class AlarmInstanceCollector
    {
        /// <summary>
        /// Fills the instances by the variable's full name (not when only checking; optionally only
        /// the variables with one template). False when the application has no compile context,
        /// that is, it was not compiled.
        /// </summary>
        internal bool CollectInstanceAlarmsByCompileContext(int nProjectHandle, Guid alarmConfigGuid, Dictionary<string, IAlarmInstanceData> instances, bool bCheckOnly, bool bSingleTemplateOnly)
        {
            Guid appGuid = AlarmCommon.GetApplicationGuid(nProjectHandle, alarmConfigGuid);
            IPreCompileContext context = appGuid == Guid.Empty ? null : APEnvironment.LanguageModelMgr.GetPrecompileContext(appGuid);
            if (context == null || bCheckOnly)
                return context != null;

            var templateTypes = new Dictionary<IAlarmGroupTemplateObject, IAlarmGroupTemplateObjectTypeDefinition>();
            Dictionary<string, List<IMetaObjectStub>> templates = new AlarmGroupTemplateCollector().GetAlarmGroupTemplateAllTypeDictionary(nProjectHandle, appGuid, templateTypes);
            foreach (ISignature signature in context.AllSignatures)
            {
                foreach (IVariable variable in signature.All ?? new IVariable[0])
                {
                    List<IMetaObjectStub> typeTemplates;
                    string stType = variable.Type?.ToString();
                    if (stType != null && templates.TryGetValue(stType, out typeTemplates) && (!bSingleTemplateOnly || typeTemplates.Count == 1))
                        instances[signature.Name + "." + variable.OrgName] = new AlarmInstanceData(typeTemplates[0], typeTemplates.Skip(1).ToList());
                }
            }
            return true;
        }
    }

    internal sealed class AlarmInstanceData : IAlarmInstanceData2
    {
        internal AlarmInstanceData(IMetaObjectStub alarmGroupTemplate, IList<IMetaObjectStub> otherTemplates)
        {
            AlarmGroupTemplate = alarmGroupTemplate;
            MultipleAlarmGroupTemplates = otherTemplates.Count > 0;
            AlarmGroupTemplateBaseDefinition = new List<IMetaObjectStub>();
        }

        public IMetaObjectStub AlarmGroupTemplate { get; }

        public bool Create
        {
            get { return true; }
        }

        public IList<IMetaObjectStub> AlarmGroupTemplateBaseDefinition { get; }

        public bool MultipleAlarmGroupTemplates { get; }
    }
}
