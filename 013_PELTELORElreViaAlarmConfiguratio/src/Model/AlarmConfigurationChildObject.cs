using System;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// Base of the objects that belong to an alarm configuration: the message pragma that ties
    /// compile messages of generated code to the object.
    /// </summary>
    public abstract class AlarmConfigurationChildObject : IObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename
        {
            get { return true; }
        }

        internal string MessageGuidPragma
        {
            get { return string.Format("{{messageguid '{0}'}}", MetaObject != null ? MetaObject.ObjectGuid : Guid.Empty); }
        }
    }

    /// <summary>
    /// The ids of the generated blocks and methods of an alarm object, made once with the object so
    /// that every generation replaces the same language model.
    /// </summary>
    internal sealed class LanguageModelData
    {
        internal Guid FbInstanceGuid { get; } = Guid.NewGuid();
        internal Guid GVLGuid { get; } = Guid.NewGuid();
        internal Guid MethodFB_InitGuid { get; } = Guid.NewGuid();
        internal Guid MethodFB_ReinitGuid { get; } = Guid.NewGuid();
        internal Guid MethodFB_ExitGuid { get; } = Guid.NewGuid();
        internal Guid MethodGetStorageGuid { get; } = Guid.NewGuid();
        internal Guid MethodHasStorageGuid { get; } = Guid.NewGuid();
        internal Guid MethodGetAlarmsGuid { get; } = Guid.NewGuid();
    }
}
