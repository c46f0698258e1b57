using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.AlarmConfigurationObjects.AlarmClass;
using _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration;
using _3S.ElreVia.AlarmConfigurationObjects.Refactoring;
using _3S.ElreVia.AlarmConfigurationObjects.RemoteAlarms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Refactoring;
using Xunit;

namespace GMProgrammer.Tests
{
    public class AlarmConfigurationObjectsTests
    {
        /// <summary>
        /// Builds a project with one device, which supplies the active application the
        /// configuration tests add their objects under.
        /// </summary>
        internal static IProject NewProject()
        {
            // Starting the host registers the engine and components used through SystemInstances.
            // The window it returns is not needed, so it is disposed at once.
            MainWindowTests.StartHost().Dispose();
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            MainWindowTests.AddDevice(project, 4102, "16A9 0001");
            return project;
        }

        /// <summary>Adds an object through the registered factory of its type, as the program adds it.</summary>
        internal static T Add<T>(IProject project, Guid parent, string name) where T : IObject
        {
            PlugInCache cache = ComponentManager.Singleton.PlugInCache;
            // Single fails here if no registered factory reports type T, or if more than one does.
            IObjectFactory factory = cache.GetTypesFast(typeof(IObjectFactory).FullName, null)
                .Select(g => ComponentManager.Singleton.CreateInstance<IObjectFactory>(g)).Single(f => f.ObjectType == typeof(T));
            Guid guid = SystemInstances.ObjectMgr.AddObject(project.Handle, parent, Guid.NewGuid(), factory.Create(), name, -1);
            // ObjectCreated takes the guid that AddObject returned, so it can only run after the
            // object is in the project.
            factory.ObjectCreated(project.Handle, guid);
            // The object is read back from the object manager by its guid, not taken from the
            // factory.
            return (T)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, guid).Object;
        }

        internal static AlarmConfigurationObject NewConfiguration(out IProject project)
        {
            project = NewProject();
            return Add<AlarmConfigurationObject>(project, project.ActiveApplication, "AlarmConfiguration");
        }

        private static AlarmGroupObject AddGroup(IProject project, AlarmConfigurationObject config, string name, params Alarm[] alarms)
        {
            AlarmGroupObject group = Add<AlarmGroupObject>(project, config.MetaObject.ObjectGuid, name);
            foreach (Alarm alarm in alarms)
                group.AddAlarm(alarm);
            return group;
        }

        private static XElement Model(string languageModel) => XElement.Parse(languageModel);

        /// <summary>
        /// Returns the text of the interface child of the one element of this kind with this name.
        /// Single throws if there is no such element or more than one.
        /// </summary>
        private static string Interface(XElement model, string element, string name) =>
            model.Descendants(element).Single(e => (string)e.Attribute("name") == name).Element("interface").Value;

        [Fact]
        public void AlarmInstanceServiceUpdatesTheInstancesOfTheCompiledApplicationOnly()
        {
            AlarmConfigurationObject config = NewConfiguration(out IProject project);
            var service = ComponentManager.Singleton.CreateInstance<IAlarmInstanceService>(new Guid("{E55151BF-1308-479D-A86E-34E57AD46FF6}"));

            // Rebuilds the instance alarms of a configuration that sits inside the active
            // application.
            service.CreateOrUpdateAlarmInstance(project.Handle, config.MetaObject.ObjectGuid, EInstanceAlarmOptions.AskUser);

            Assert.Equal(AlarmCommon.DEFAULT_INSTANCE_ALARM_GROUP, SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, config.MetaObject.SubObjectGuids.Single()).Name);
            // The last message of the Instance category must report zero for all three counts.
            Assert.Equal(string.Format(Strings.AlarmInstanceCheck_Information_Count, 0, 0, 0), SystemInstances.MessageStorage.GetMessages(AlarmManagementMessageCategory.Instance).Last().Text);
            Assert.False(config.AlarmInstanceManager.UpdatingAlarmInstances);

            // A Guid.Empty parent puts this configuration at the project root, outside any
            // application. Updating it must fail with the compilation-failed message.
            AlarmConfigurationObject outside = Add<AlarmConfigurationObject>(project, Guid.Empty, "Loose");
            var error = Assert.Throws<InvalidOperationException>(() => service.CreateOrUpdateAlarmInstance(project.Handle, outside.MetaObject.ObjectGuid, EInstanceAlarmOptions.AskUser));
            Assert.Equal(Strings.AlarmInstanceService_Exception_CompilationFailed, error.Message);
        }

        [Fact]
        public void DescriptionFileOfEachConfigurationOfTheDeviceIsSentAsUtf8Xml()
        {
            AlarmConfigurationObject config = NewConfiguration(out IProject project);
            Add<AlarmClassObject>(project, config.MetaObject.ObjectGuid, "Error");
            AddGroup(project, config, "Motor", new Alarm("1", new Observation(ObservationType.Digital, "bOverheat"), "Error"));
            Guid device = SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "Device").Single();
            var provider = ComponentManager.Singleton.CreateInstance<ISyncOnlineFileProvider>(new Guid("{97CD240C-9B31-4EF0-AE43-71714DCD08CB}"));

            // Only the device yields a description file. Guid.Empty yields none.
            ISyncOnlineFile file = provider.UpdateFileInformation(device).Single();
            Assert.Equal("Application.AlarmConfiguration.xml", file.Name);
            Assert.Equal("$alarms$", file.RtsFilePath);
            Assert.Empty(provider.UpdateFileInformation(Guid.Empty));

            // The cast expects the provider to hand back a MemoryStream.
            var stream = (MemoryStream)provider.GetStream(device, file.Application, file.Name, file.Tag);
            XElement description = XElement.Parse(Encoding.UTF8.GetString(stream.ToArray()));
            Assert.Equal("Error", description.Descendants("AlarmClass").Single().Attribute("name").Value);
            Assert.Equal("Error", description.Descendants("Alarm").Single().Attribute("class").Value);
        }

        [Fact]
        public void ConfigurationCodeDeclaresGroupsAndClassesInBalancedImplicitBlocks()
        {
            AlarmConfigurationObject config = NewConfiguration(out IProject project);
            // The alarm names a class that does not exist. The declaration must then contain no
            // alarm class array and no empty range such as [0..-1].
            AddGroup(project, config, "Motor", new Alarm("1", new Observation(ObservationType.Digital, "bOverheat"), "Missing"));

            string declaration = Interface(Model(config.GetLanguageModel()), "pou", "__Alm__AlarmConfiguration");

            Assert.Contains("gen_Inst_Motor_AlarmGroup : __Alm_Motor_AlarmGroupFB;", declaration);
            // Split yields one piece more than there are markers: two "{implicit on}" give three
            // pieces. Equal piece counts therefore mean every block that is opened is also closed.
            Assert.Equal(declaration.Split(new[] { "{implicit on}" }, StringSplitOptions.None).Length, declaration.Split(new[] { "{implicit off}" }, StringSplitOptions.None).Length);
            Assert.DoesNotContain("[0..-1]", declaration);
            Assert.DoesNotContain("__genArrAlarmClasses", config.GetLanguageModel());
        }

        [Fact]
        public void GroupCodeKeepsAlarmsAndEventsApartAndGivesEachAlarmItsEvaluator()
        {
            AlarmConfigurationObject config = NewConfiguration(out IProject project);
            Add<AlarmClassObject>(project, config.MetaObject.ObjectGuid, "Error");
            // An upper limit of 80 must produce the comparison "(rTemperature) > (80)". Latching
            // the same variable must produce a TO_STRING latch getter.
            var limit = new Observation(ObservationType.UpperLimit, "rTemperature") { UpperBound = "80" };
            var latched = new Alarm("2", limit, "Error");
            latched.LatchVariables.Add("rTemperature");
            AlarmGroupObject group = AddGroup(project, config, "Motor", new Alarm("1", new Observation(ObservationType.Event, "bStart"), "Error"), latched);

            XElement model = Model(group.GetLanguageModel());

            string declaration = Interface(model, "pou", "__Alm_Motor_AlarmGroupFB");
            // One event observation and one limit observation give one alarm and one event. The
            // event is counted apart from the alarms.
            Assert.Contains("COUNT_ALARMS : DINT := 1;", declaration);
            Assert.Contains("COUNT_EVENTS : DINT := 1;", declaration);
            Assert.Contains("__Alm_Motor_AlarmIDs.ID_2 : GetStringID := '2';", model.Descendants("method").Single(m => (string)m.Attribute("name") == "GetStringID").Element("body").Value);
            XElement evaluator = model.Descendants("method").Single(m => (string)m.Attribute("name") == "Evaluate");
            Assert.Contains("Evaluate := (rTemperature) > (80);", evaluator.Element("body").Value);
            Assert.Contains("GetLatchValue := TO_STRING(rTemperature);", model.Descendants("method").Single(m => (string)m.Attribute("name") == "GetLatchValue").Element("body").Value);
            // The event alarm "1" takes index 0 in the ID type.
            Assert.Contains("ID_1 := 0", Interface(model, "type", "__Alm_Motor_AlarmIDs"));
        }

        [Fact]
        public void WithoutLicensedOnlineChangeEveryBlockForcesAFullDownload()
        {
            AlarmConfigurationObject config = NewConfiguration(out IProject project);

            XElement licensing = Model(new AlarmConfigurationSTCodeGenerator(config, true, true).GetLanguageModel());

            string gvl = Interface(licensing, "global-interface", "__Alm_LicPouChanges");
            // The exact attribute value is pinned here.
            Assert.Contains("{attribute 'signatureflag' := '17196646400'}", gvl);
            Assert.Contains("g__alm_licpous: BYTE := 0;", gvl);
            // The licensing model must not carry the configuration POU itself.
            Assert.DoesNotContain(licensing.Descendants("pou"), p => (string)p.Attribute("name") == "__Alm__AlarmConfiguration");
        }

        [Fact]
        public void TemplateFillsItsAlarmsFromTheStartIndexesItIsGiven()
        {
            AlarmConfigurationObject config = NewConfiguration(out IProject project);
            var template = new AlarmGroupTemplateObject { InstanceForAlarmDefinition = "Axis", TypeForAlarmDefinition = "AXIS_REF" };
            // Alarms without a class still go into the template. The digital alarm fills the alarm
            // array and the change event fills the event array.
            template.AddAlarm(new Alarm("1", new Observation(ObservationType.Digital, "Axis.bError"), string.Empty));
            template.AddAlarm(new Alarm("2", new Observation(ObservationType.EventChange, "Axis.bDone"), string.Empty));
            SystemInstances.ObjectMgr.AddObject(project.Handle, project.ActiveApplication, Guid.NewGuid(), template, "AxisAlarms", -1);

            XElement model = Model(template.GetLanguageModel());

            string fill = model.Descendants("method").Single(m => (string)m.Attribute("name") == "FillAlarms").Element("body").Value;
            // Array indexes are offsets from the start index passed in, so each first entry is "+
            // 0".
            Assert.Contains("gen_ArrAllAlarms[uiStartIdxAllAlarms + 0].Init(", fill);
            Assert.Contains("gen_ArrAllEvents[uiStartIdxAllEvents + 0].Init(", fill);
            Assert.Contains("gen_Inst_ExpressionEval.Axis REF= Axis;", fill);
            // Matches takes a regular expression, so the braces are escaped.
            Assert.Matches(@"Axis : REFERENCE TO \{p 180 \}AXIS_REF;", Interface(model, "pou", "AxisAlarms__FB"));
            Assert.Contains(model.Descendants("pou"), p => (string)p.Attribute("name") == "__Alm_AxisAlarms_ExpressionEvaluator");
        }

        [Fact]
        public void RefactoringSupportsRenamesAndRemovalsOfWholeAlarmObjects()
        {
            var groups = new AlarmGroupRefactoringSupport();
            var classes = new AlarmClassRefactoringSupport();

            Assert.True(groups.Supports(typeof(IRefactoringRenameVariableOperation), typeof(AlarmGroupTemplateObject), null));
            Assert.True(groups.Supports(typeof(IRefactoringRemoveVariableOperation), typeof(AlarmGroupObject), new Type[0]));
            // Giving a rename a non-empty argument type list for a group is refused.
            Assert.False(groups.Supports(typeof(IRefactoringRenameVariableOperation), typeof(AlarmGroupObject), new[] { typeof(string) }));
            Assert.False(groups.Supports(typeof(IRefactoringRenameVariableOperation), typeof(AlarmClassObject), null));
            Assert.True(classes.Supports(typeof(IRefactoringReorderVariablesOperation), typeof(AlarmClassObject), null));
            // The plain base operation type is not supported, only the specific ones.
            Assert.False(classes.Supports(typeof(IRefactoringOperation), typeof(AlarmClassObject), null));
        }

        [Fact]
        public void EditorPositionsDecodeToWhatTheyWereMadeOf()
        {
            var calculator = new EditorPositionCalculator();

            // A row built from a hash code and a column byte must come back unchanged.
            calculator.DetermineEditorPosition(calculator.CalculateEditorPosition(EmbeddedSubelement.AlarmTypeValue, "7".GetHashCode(), 3), out EmbeddedSubelement subelement, out int row, out byte column);
            Assert.Equal((EmbeddedSubelement.AlarmTypeValue, "7".GetHashCode(), (byte)3), (subelement, row, column));

            // The row packs the action into the upper 16 bits and the row into the lower 16 bits.
            // (4 << 16) | 2 = 262146 decodes to action 4 and row 2.
            calculator.DetermineEditorPosition(calculator.CalculateEditorPosition(EmbeddedSubelement.LastNotificationActionRow, (4 << 16) | 2), out subelement, out int action, out row, out column);
            Assert.Equal((4, 2), (action, row));
        }

        [Fact]
        public void WizardPageAlwaysOpensWithAllRemoteAlarmsSelected()
        {
            using (var page = new RemoteAlarmsWizardPage())
            using (var form = new System.Windows.Forms.Form())
            {
                form.Controls.Add(page);
                string message = null;
                System.Windows.Forms.Control failed = null;
                form.Show();

                Assert.True(page.AddAllRemoteAlarms);
                Assert.True(page.Validate(ref message, ref failed));
                Assert.True(((System.Windows.Forms.TextBox)page.ObjectNameControl).ReadOnly);
            }
        }
        private class ImageItem : _3S.ElreVia.ImagePool.IImagePoolItem
        {
            public string ID { get; set; }
            public string FileID { get; set; }
        }

        private class ImagePool : _3S.ElreVia.ImagePool.IImagePoolObject
        {
            public IMetaObject MetaObject { get; set; }
            public bool CanRename => true;
        }

        [Fact]
        public void ReferencedImagePoolTakesOverOnlyImagesItLacksWithTheirBareFileNames()
        {
            // "Warning" already exists in this pool, so it keeps its own file. Only "Error" is
            // added, after the existing items.
            var pool = new ReferencedImagePool(new ImagePool());
            pool.Add(new ImageItem { ID = "Warning", FileID = "lib|images\\warning.png" }, null);
            var other = new ReferencedImagePool(new ImagePool());
            other.Add(new ImageItem { ID = "Warning", FileID = "other.png" }, null);
            other.Add(new ImageItem { ID = "Error", FileID = "error.png" }, null);

            pool.AddItemsIfNotExisting(other);

            Assert.Equal(new[] { "Warning", "Error" }, pool.ImagePoolItems.Select(i => i.ImageID));
            // A FileID with a library prefix and a folder is reduced to its bare file name.
            Assert.Equal("warning.png", pool.ImagePoolItems.First().FileName);
            Assert.True(pool.ContainsImage("Error"));
        }
    }
}
