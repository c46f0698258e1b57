using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>Adds the alarm configuration of an application; an application has one.</summary>
    [TypeGuid("{E8304DA7-641D-4235-94F5-5882BA5CEDB7}")]
    public class AlarmConfigurationObjectFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => Strings.AlarmConfigurationObject_Name;

        public Type ObjectType => typeof(AlarmConfigurationObject);

        public Icon SmallIcon => null;

        public string ObjectBaseName => "AlarmConfiguration";

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        /// <summary>
        /// Refused once the application holds an alarm configuration, which keeps it at one per
        /// application.
        /// </summary>
        public bool AcceptsParentObject(IObject parentObject) => parentObject is IApplicationObject && !AlarmGroupObjectFactory.HasChild<IAlarmConfigurationObject>(parentObject);

        public IObject Create(params string[] arguments)
        {
            var alarmConfig = new AlarmConfigurationObject();
            // The instance manager exists before the object is added to a project.
            alarmConfig.CreateAlarmInstanceManager();
            return alarmConfig;
        }

        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
        }
    }

    /// <summary>
    /// Adds an alarm group to an alarm configuration; the group gets the next internal id of the
    /// configuration.
    /// </summary>
    [TypeGuid("{9EE19C31-F424-4089-BFFF-232D5F0947A0}")]
    public class AlarmGroupObjectFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => Strings.AlarmGroupObject_Name;

        public Type ObjectType => typeof(AlarmGroupObject);

        public Icon SmallIcon => null;

        public string ObjectBaseName => "AlarmGroup";

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        /// <summary>
        /// Checks the concrete class, so other implementations of the configuration interface are
        /// not accepted.
        /// </summary>
        public bool AcceptsParentObject(IObject parentObject) => parentObject is AlarmConfigurationObject;

        public IObject Create(params string[] arguments)
        {
            return new AlarmGroupObject();
        }

        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
            // Runs after the object is in the project, since the id is taken from its parent found
            // there.
            AssignInternalId(nProjectHandle, objectGuid, (o, id) => ((AlarmGroupObject)o).InternalID = id);
        }

        /// <summary>Whether the object already holds a child of the type.</summary>
        internal static bool HasChild<T>(IObject parentObject)
        {
            IMetaObject mo = parentObject.MetaObject;
            // A parent without meta object counts as having no child.
            return mo != null && mo.SubObjectGuids.Any(g => typeof(T).IsAssignableFrom(APEnvironment.ObjectMgr.GetMetaObjectStub(mo.ProjectHandle, g).ObjectType));
        }

        internal static void AssignInternalId(int nProjectHandle, Guid objectGuid, Action<IObject, int> assign)
        {
            IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(nProjectHandle, objectGuid);
            // If the parent is missing or not an alarm configuration, the object keeps its default
            // id and nothing is saved.
            if (!APEnvironment.ObjectMgr.ExistsObject(nProjectHandle, stub.ParentObjectGuid))
                return;
            IMetaObject config = APEnvironment.ObjectMgr.GetObjectToModify(nProjectHandle, stub.ParentObjectGuid);
            if (!(config.Object is AlarmConfigurationObject alarmConfig))
                return;
            IMetaObject mo = APEnvironment.ObjectMgr.GetObjectToModify(nProjectHandle, objectGuid);
            // The configuration is opened for modification and written back with the child, so
            // whatever the id call changes in it is kept.
            assign(mo.Object, AlarmCommon.GetNextIdWithOverflowCheck(alarmConfig));
            APEnvironment.ObjectMgr.SetObject(config, true);
            APEnvironment.ObjectMgr.SetObject(mo, true);
        }
    }

    /// <summary>Adds an alarm class to an alarm configuration.</summary>
    [TypeGuid("{A50A2CF7-676B-4B37-9B54-671102D515A8}")]
    public class AlarmClassObjectFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => Strings.AlarmClassObject_Name;

        public Type ObjectType => typeof(AlarmClassObject);

        public Icon SmallIcon => null;

        public string ObjectBaseName => "AlarmClass";

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        public bool AcceptsParentObject(IObject parentObject) => parentObject is AlarmConfigurationObject;

        public IObject Create(params string[] arguments)
        {
            return new AlarmClassObject();
        }

        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
            // Same id source as for groups, cast to uint for the class.
            AlarmGroupObjectFactory.AssignInternalId(nProjectHandle, objectGuid, (o, id) => ((AlarmClassObject)o).InternalID = (uint)id);
        }
    }

    /// <summary>Adds the alarm storage of an alarm configuration; a configuration has one.</summary>
    [TypeGuid("{7994669C-5BC5-4B10-8656-C3A96FA7756E}")]
    public class DatabaseFileAlarmStorageObjectFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;

        public string Name => Strings.AlarmStorageObject_Name;

        public Type ObjectType => typeof(DatabaseFileAlarmStorageObject);

        public Icon SmallIcon => null;

        public string ObjectBaseName => "AlarmStorage";

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        /// <summary>
        /// Refused once the configuration holds any alarm storage, not only a database file one.
        /// </summary>
        public bool AcceptsParentObject(IObject parentObject) => parentObject is AlarmConfigurationObject && !AlarmGroupObjectFactory.HasChild<IAlarmStorageObject>(parentObject);

        public IObject Create(params string[] arguments)
        {
            return new DatabaseFileAlarmStorageObject();
        }

        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
        }
    }
}
