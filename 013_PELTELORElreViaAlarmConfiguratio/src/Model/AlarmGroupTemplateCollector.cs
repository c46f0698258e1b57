using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// Finds the alarm group templates and alarm classes an application can use: its own and those
    /// of the library projects that are open.
    /// </summary>
    public interface IAlarmGroupTemplateCollector
    {
        IEnumerable<IMetaObjectStub> GetAllAlarmClassObject(int nProjectHandle, Guid alarmConfigGuid);

        /// <summary>The namespace an object is reached by: the library's id, empty in the project itself.</summary>
        string GetPlaceholder(IMetaObjectStub stub);

        uint GetNextIdWithOverflowCheck(IAlarmConfigurationObject alarmConfig);

        /// <summary>
        /// The templates by the type they are for ("TypeName" or "LibraryId.TypeName"); the type of
        /// each template is filled into the dictionary given.
        /// </summary>
        Dictionary<string, List<IMetaObjectStub>> GetAlarmGroupTemplateAllTypeDictionary(int nProjectHandle, Guid applicationGuid, Dictionary<IAlarmGroupTemplateObject, IAlarmGroupTemplateObjectTypeDefinition> templateTypes);
    }

    public class AlarmGroupTemplateCollector : IAlarmGroupTemplateCollector
    {
        public IEnumerable<IMetaObjectStub> GetAllAlarmClassObject(int nProjectHandle, Guid alarmConfigGuid)
        {
            Guid appGuid = AlarmCommon.GetApplicationGuid(nProjectHandle, alarmConfigGuid);
            return FindObjects(nProjectHandle, appGuid, typeof(IAlarmClassObject));
        }

        public string GetPlaceholder(IMetaObjectStub stub)
        {
            IProject project = APEnvironment.Engine.Projects.GetProjectByHandle(stub.ProjectHandle);
            // A handle that matches no open project is treated like the project itself and gives
            // an empty placeholder.
            return project == null || project.Primary ? string.Empty : project.Id;
        }

        public uint GetNextIdWithOverflowCheck(IAlarmConfigurationObject alarmConfig)
        {
            return (uint)AlarmCommon.GetNextIdWithOverflowCheck(alarmConfig);
        }

        public Dictionary<string, List<IMetaObjectStub>> GetAlarmGroupTemplateAllTypeDictionary(int nProjectHandle, Guid applicationGuid, Dictionary<IAlarmGroupTemplateObject, IAlarmGroupTemplateObjectTypeDefinition> templateTypes)
        {
            // Keys compare without case, so types spelled "T_Valve" and "t_valve" share one list.
            var templates = new Dictionary<string, List<IMetaObjectStub>>(StringComparer.OrdinalIgnoreCase);
            foreach (IMetaObjectStub stub in FindObjects(nProjectHandle, applicationGuid, typeof(IAlarmGroupTemplateObject)))
            {
                var template = (IAlarmGroupTemplateObject)APEnvironment.ObjectMgr.GetObjectToRead(stub.ProjectHandle, stub.ObjectGuid).Object;
                var type = new TemplateTypeDefinition(GetPlaceholder(stub), template.TypeForAlarmDefinition);
                // The indexer overwrites, so a template already in the caller's dictionary gets
                // the type read now.
                templateTypes[template] = type;
                // Example: library "Lib" and type "T_Valve" give "Lib.T_Valve"; a template of the
                // project itself gives just "T_Valve".
                string stKey = string.IsNullOrEmpty(type.LybrarieId) ? type.TypeName : type.LybrarieId + "." + type.TypeName;
                List<IMetaObjectStub> list;
                if (!templates.TryGetValue(stKey, out list))
                    templates.Add(stKey, list = new List<IMetaObjectStub>());
                list.Add(stub);
            }
            return templates;
        }

        /// <summary>Objects of the type in the application and anywhere in the open library projects.</summary>
        private static IEnumerable<IMetaObjectStub> FindObjects(int nProjectHandle, Guid applicationGuid, Type objectType)
        {
            IObjectManager objectManager = APEnvironment.ObjectMgr;
            // With an empty application guid the application's own objects are skipped and only
            // library projects are searched.
            IEnumerable<IMetaObjectStub> own = applicationGuid == Guid.Empty ? Enumerable.Empty<IMetaObjectStub>()
                : objectManager.GetAllObjectsOfApplication(nProjectHandle, objectType, applicationGuid, false).Select(o => (IMetaObjectStub)objectManager.GetMetaObjectStub(o.MetaObject.ProjectHandle, o.MetaObject.ObjectGuid));
            // Library projects are all open, non-primary projects other than the given one; every
            // object in them is matched by type, not by application.
            IEnumerable<IMetaObjectStub> libraries = APEnvironment.Engine.Projects.Projects.Where(p => p.Handle != nProjectHandle && !p.Primary)
                .SelectMany(p => objectManager.GetAllObjects(p.Handle).Select(g => objectManager.GetMetaObjectStub(p.Handle, g)))
                .Where(s => objectType.IsAssignableFrom(s.ObjectType));
            // The application's objects come first, then the libraries'; ToList runs the queries
            // once, so callers get a fixed list.
            return own.Concat(libraries).ToList();
        }

        private sealed class TemplateTypeDefinition : IAlarmGroupTemplateObjectTypeDefinition
        {
            internal TemplateTypeDefinition(string stLibraryId, string stTypeName)
            {
                LybrarieId = stLibraryId;
                TypeName = stTypeName;
            }

            public string LybrarieId { get; }

            public string TypeName { get; }
        }
    }
}
