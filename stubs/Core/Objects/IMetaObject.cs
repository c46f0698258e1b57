// Stand-in for the host IDE platform: one object of a project, with its content.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IMetaObject
    {
        int ProjectHandle { get; }

        Guid ObjectGuid { get; }

        Guid ParentObjectGuid { get; }

        string Name { get; }

        IObject Object { get; }

        Guid[] SubObjectGuids { get; }

        bool IsToModify { get; }

        object Clone();

        void AddProperty(Guid propertyGuid, object property);
    }
}
