// Stand-in for the host IDE platform: the base of the host's object factories whose objects come with a device, the project wizard or a command of their own, so that Add Object never offers them.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public abstract class HostPlainObjectFactory<T> : IObjectFactory where T : IObject, new()
    {
        public Guid Namespace => Guid.Empty;

        public abstract string Name { get; }

        public Type ObjectType => typeof(T);

        public IObject Create(params string[] arguments)
        {
            return new T();
        }

        public void ObjectCreated(int nProjectHandle, Guid objectGuid)
        {
        }

        public Icon SmallIcon => null;

        public string ObjectBaseName => Name;

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        public bool AcceptsParentObject(IObject parentObject)
        {
            return false;
        }
    }
}
