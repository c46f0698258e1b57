// Stand-in for the host IDE platform: a factory that creates new project objects.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Objects
{
    public interface IObjectFactory
    {
        IObject Create(params string[] arguments);
        void ObjectCreated(int nProjectHandle, Guid objectGuid);

        Guid Namespace { get; }
        string Name { get; }
        Type ObjectType { get; }

        Icon SmallIcon { get; }
        string ObjectBaseName { get; }
        Control WizardPage { get; }
        Control ObjectNameControl { get; }
        bool AcceptsParentObject(IObject parentObject);
    }
}
