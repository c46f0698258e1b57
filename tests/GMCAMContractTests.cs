using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.NavigatorControl;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Xunit;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Part 031: the GM cam contract, as the navigator's Add rules of part 041 read it.
    /// </summary>
    public class GMCAMContractTests
    {
        [Fact]
        public void DeviceNavigatorOffersGMCamsAndAxisGroupsBelowAGMController()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                MainWindowTests.AddDevice(project, 4102, "16A9 0001", "1.4.1.0");
                frame.Show();
                Application.DoEvents();
                INavigatorControl7 navigator = frame.GetViews().OfType<INavigatorControl7>().First(v => ((INavigatorControl)v).StructuredViewGuid == GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY);
                // The filter is read from the navigator's non-public instance field named after
                // the interface member, so a rename of that field breaks this lookup.
                var filter = (AddObjectFilterCallback)navigator.GetType().GetField(nameof(INavigatorControl7.AddObjectFilterCallback), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(navigator);

                // Every test factory accepts any parent, so each result rests on the navigator's
                // filter alone; a plain IObject is expected to pass as well, with a null third
                // argument.
                Assert.Equal(new[] { true, true, true }, new[] { typeof(IGMCAMObject), typeof(_3S.ElreVia.AxisGroupObject.IAxisGroupObject), typeof(IObject) }.Select(type => filter((INavigatorControl)navigator, new TestFactory(type), null)));
            }
        }

        /// <summary>
        /// Stub factory: it creates nothing and accepts every parent, and only its ObjectType
        /// differs between cases.
        /// </summary>
        private class TestFactory : IObjectFactory
        {
            public TestFactory(Type objectType) => ObjectType = objectType;
            public IObject Create(params string[] arguments) => null;
            public void ObjectCreated(int nProjectHandle, Guid objectGuid) { }
            public Guid Namespace => Guid.Empty;
            public string Name => ObjectType.Name;
            public Type ObjectType { get; }
            public System.Drawing.Icon SmallIcon => null;
            public string ObjectBaseName => Name;
            public Control WizardPage => null;
            public Control ObjectNameControl => null;
            public bool AcceptsParentObject(IObject parentObject) => true;
        }
    }
}
