/*
 * Project object that represents an axis group. It holds a nonzero id, main and tool kinematics
 * configurations, and an optional task set, with serialization and duplication declared by
 * attributes on the fields. It builds its language model from itself, the project-loaded state and
 * the current SoftMotion profile version. Generic-object rules, find/replace and refactoring
 * context are delegated to Common, PH and SearchReplace. Members that need the object's name or
 * guid read MetaObject when called, and several throw InvalidOperationException while the object
 * is not attached to a meta object.
 */
using System;
using CDS = _3S.ElreVia.Core.LanguageModel;
using System.Diagnostics;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Compiler;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.OptionStorageWin.BuildProperties;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.SoftMotion;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.AxisGroupObject
{
    [StorageVersion("4.0.0.0")]
    [TypeGuid("{940A539A-1DD2-4C8F-8499-17A4A93BE9BD}")]
    [DebuggerDisplay(("AxisGroup {MetaObject.Name}"))]
    public class AxisGroupObject : GenericObject2, IAxisGroupObject3, ILanguageModelProvider, ILanguageModelProviderBuildPropertiesControl, IRefactoringCommandContext, ISoftMotionObject
    {
        /// <summary>
        /// Group id, duplicated shallowly. It stays 0 after the parameterless constructor until it
        /// is assigned, because the Id setter refuses 0.
        /// </summary>
        [DefaultSerialization("Id")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        [StorageVersion("4.0.0.0")]
        uint m_id;

        /// <summary>
        /// Marked for deep duplication, unlike the shallow-duplicated id.
        /// </summary>
        [DefaultSerialization("MainKinematics")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        [StorageVersion("4.0.0.0")]
        IKinematicsConfig m_mainKinematics;

        [DefaultSerialization("ToolKinematics")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        [StorageVersion("4.0.0.0")]
        IKinematicsConfig m_toolKinematics;

        [DefaultSerialization("Tasks")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        [StorageDefaultValue(null)]
        [StorageVersion("4.1.0.0")]
        IAxisGroupTasks m_tasks;

        static readonly Guid GUID_POUNAMESPACE = new Guid("{E5B60C93-5445-4e40-ADA9-CD9C005549B4}");

        static AxisGroupLMHook s_aglmhook = null;

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so the
        /// shared hook exists before any axis group object does.
        /// </summary>
        static AxisGroupObject()
        {
            s_aglmhook = new AxisGroupLMHook();
        }

        /// <summary>
        /// Leaves m_id at 0 and no stored tasks; Tasks still returns a default object in that
        /// state.
        /// </summary>
        public AxisGroupObject()
        {
            m_tasks = null;
        }

        /// <summary>
        /// Goes through the Id setter, so passing 0 throws ArgumentException.
        /// </summary>
        public AxisGroupObject(uint id) : this()
        {
            this.Id = id;
        }

        /// <summary>
        /// Maps each IUniqueIdGenerator member explicitly onto the inherited
        /// DefaultUniqueIdGenerator method of the same name.
        /// </summary>
        class LocalUniqueIdGenerator : DefaultUniqueIdGenerator, IUniqueIdGenerator
        {
            void IUniqueIdGenerator.Reset()
            {
                Reset();
            }

            long IUniqueIdGenerator.GetNext(bool bMarkAsUsed)
            {
                return GetNext(bMarkAsUsed);
            }

            void IUniqueIdGenerator.Use(long nId)
            {
                Use(nId);
            }

            bool IUniqueIdGenerator.IsUsed(long nId)
            {
                return IsUsed(nId);
            }

            void IUniqueIdGenerator.RestoreFromString(string st)
            {
                RestoreFromString(st);
            }

            string IUniqueIdGenerator.StoreToString()
            {
                return StoreToString();
            }
        }

        /// <summary>
        /// One generator per axis group instance, handed out by UniqueIdGenerator.
        /// </summary>
        IUniqueIdGenerator _idGen = new LocalUniqueIdGenerator();

        IMetaObject _metaObject;

        #region IAxisGroupObject Members

        public uint Id
        {
            get
            {
                return m_id;
            }
            set
            {
                if (value == 0)
                {
                    throw new System.ArgumentException();
                }
                m_id = value;
            }
        }

        public IKinematicsConfig MainKinematics
        {
            get { return m_mainKinematics; }
            set { m_mainKinematics = value; }
        }

        public IKinematicsConfig ToolKinematics
        {
            get { return m_toolKinematics; }
            set { m_toolKinematics = value; }
        }

        public IKinematicsConfig CreateKinematicsConfig(string stFBName)
        {
            return new KinematicsConfig(stFBName);
        }

        /// <summary>
        /// When nothing is stored, each get returns a fresh AxisGroupTasks that is not kept, so
        /// edits to it are lost unless the object is assigned back through the setter.
        /// </summary>
        public IAxisGroupTasks Tasks
        {
            get
            {
                if (m_tasks != null)
                {
                    return m_tasks;
                }
                return new AxisGroupTasks();
            }
            set
            {
                // Refusing null keeps a null m_tasks limited to the unset default state.
                if (value == null) throw new ArgumentNullException("Tasks");
                m_tasks = value;
            }
        }

        public IAxisGroupTasks CreateTasksObject(string stPlanningTaskName)
        {
            return new AxisGroupTasks(stPlanningTaskName);
        }

        /// <summary>
        /// Requires an attached meta object. A null current SoftMotion profile version is passed on
        /// as 0.0.0.0.
        /// </summary>
        public string GetLanguageModel()
        {
            if (MetaObject == null)
                throw new InvalidOperationException("This object does not belong to a meta object.");
            return LanguageModel.CreateAxisGroupLM(this, PL.IsProjectLoaded(), APEnvironment.SoftMotionProfileMgr.CurrentVersion ?? new Version(0, 0, 0, 0));
        }

        #endregion

        #region IGenericObject Members

        /// <summary>
        /// Returns 1 when there are any children, -1 when the parent is not accepted, and 0
        /// otherwise. Children are checked first, so an object with children and a bad parent
        /// yields 1.
        /// </summary>
        public int CheckRelationships(IObject parentObject, IObject[] childObjects)
        {
            if (childObjects.Length > 0)
                return 1; // error
            if (!AcceptsParentObject(parentObject))
                return -1;
            return 0;
        }

        public bool CanRename =>
            true;

        public bool AcceptsParentObject(IObject parentObject) =>
            Common.AcceptsParentObject(parentObject);

        public bool AcceptsTopLevel(int nProjectHandle) =>
            Common.AcceptsTopLevel(nProjectHandle);

        public bool AcceptsChildObject(Type childObjectType) =>
            false;

        #endregion

        #region IArchivable Members

        public static Guid NamespaceGuid =>
            GUID_POUNAMESPACE;

        public Guid Namespace =>
            NamespaceGuid;

        /// <summary>
        /// A name must pass both checks: a valid identifier that is also pure ASCII.
        /// </summary>
        public bool CheckName(string stName) =>
            Common.CheckIdentifier(stName) && Common.IsASCII(stName);

        #endregion

        #region IObject Members

        public IEmbeddedObject[] EmbeddedObjects =>
            null;

        #endregion

        #region IFindReplace Members
        
        public string GetContentString(ref long nPosition, ref int nLength, bool bWord)
        {
            return PH.GetContentString(this, ref nPosition, ref nLength, bWord);
        }

        public string GetPositionText(long nPosition)
        {
            return PH.GetPositionText(this, nPosition);
        }

        #endregion

        #region IFindReplace2 members

        /// <summary>
        /// The cast selects the SearchReplace overload that works on IAxisGroupObject2; this one is
        /// limited to the given position and length.
        /// </summary>
        public SearchableTextBlock[] GetSearchableTextBlocks(long nPosition, int nLength)
        {
            return SearchReplace.GetSearchableTextBlocks((IAxisGroupObject2)this, nPosition, nLength);
        }

        public SearchableTextBlock[] GetSearchableTextBlocks()
        {
            return SearchReplace.GetSearchableTextBlocks((IAxisGroupObject2)this);
        }

        public void Replace(long nPosition, int nLength, string stReplacement)
        {
            SearchReplace.Replace(this, nPosition, nLength, stReplacement);
        }

        #endregion

        #region IObject2 implementation

        /// <summary>
        /// Nothing needs updating here, since FBInstanceName and GetRefactoringContext read
        /// MetaObject.Name each time they are called.
        /// </summary>
        public void HandleRenamed()
        {
        }

        public IMetaObject MetaObject
        {
            get => _metaObject;
            set => _metaObject = value;
        }

        public IUniqueIdGenerator UniqueIdGenerator =>
            _idGen;

        public bool ShowPropertiesDialog =>
            true;

        public bool ExcludeFromBuildEnabled =>
            true;

        public bool ExternalEnabled =>
            false;

        public bool EnableSystemCallEnabled =>
            false;

        public bool LinkAlwaysEnabled =>
            false;

        public bool CompilerDefinesEnabled =>
            false;

        #endregion

        #region ILanguageModelProvider Members

        public static Guid TypeGuid { get { return Guids.FromType<AxisGroupObject>(); } }

        #endregion

        #region IRefactoringCommandContext Member

        /// <summary>
        /// When attached, it reports the Axisgroup context with the object's guid and name.
        /// Otherwise it gives None, Guid.Empty and an empty description.
        /// </summary>
        public RefactoringContextType GetRefactoringContext(out Guid signatureGuid, out string stDescription)
        {
            if (MetaObject != null)
            {
                signatureGuid = MetaObject.ObjectGuid;
                stDescription = MetaObject.Name;
                return RefactoringContextType.Axisgroup;
            }
            signatureGuid = Guid.Empty;
            stDescription = "";
            return RefactoringContextType.None;
        }

        #endregion

        #region ISoftMotionObject Members

        /// <summary>
        /// The function block instance name is the object's current name. It throws while the
        /// object is detached.
        /// </summary>
        public string FBInstanceName
        {
            get
            {
                if (MetaObject == null)
                {
                    throw new InvalidOperationException("MetaObject == null");
                } 
                return MetaObject.Name;
            }
        }

        #endregion
    }
}
