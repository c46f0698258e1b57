using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Host;
using _3S.ElreVia.TextList;
using _3S.ElreVia.TextList.SyncDownload;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Xunit;

namespace GMProgrammer.Tests
{
    public class TextListTests
    {
        /// <summary>
        /// TextListName ("Alarms") differs from the object name ("AlarmTexts"), so the written file
        /// name shows which of the two is used.
        /// </summary>
        private class Container : IObject, ITextListObjectContainer, ITextListObjectImplementation
        {
            public TextListObject List;
            public IMetaObject MetaObject { get; set; }
            public bool CanRename => true;
            public string TextListName => "Alarms";
            public ITextListObject TextListObject => List;
            public IEnumerable<ITextListObjectImplementation> TextListObjectImplementations => new[] { this };
        }

        private static ICommandManager2 Commands => (ICommandManager2)SystemInstances.Engine.CommandManager;

        /// <summary>
        /// A text list added as Project > Add Object adds it below the given node, with the given rows.
        /// </summary>
        private static Guid Add(GMMainForm frame, IProject project, Guid parent, string name, bool download = true, params string[] idsAndTexts)
        {
            // Guid.Empty selects the root node; other nodes are found by their Guid string as the
            // key.
            frame.ProjectTree.SelectedNode = parent == Guid.Empty ? frame.ProjectTree.Nodes[0] : frame.ProjectTree.Nodes.Find(parent.ToString(), true).Single();
            var addObject = (IListCommand)SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND);
            // The add-object filter must offer Text List here, or the command below would have
            // nothing to add.
            Assert.Contains("Text List", addObject.Subcommands);
            Commands.ExecuteCommand(GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND, new[] { TypeGuidAttribute.FromType(typeof(TextListObjectFactory)).Guid.ToString(), parent.ToString(), name });
            // Single requires the name to be unique in the project.
            Guid guid = SystemInstances.ObjectMgr.GetAllObjects(project.Handle, name).Single();
            IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToModify(project.Handle, guid);
            // The rows come as id/text pairs, e.g. {"0","mm","1","deg"} gives row 0 = 0;mm and row
            // 1 = 1;deg. An odd count throws at i + 1.
            for (int i = 0; i < idsAndTexts.Length; i += 2)
            {
                ((ITextListObject2)metaObject.Object).InsertRow(new TextListRow { ID = idsAndTexts[i], Default = idsAndTexts[i + 1] }, i / 2);
            }
            // The rows are committed before the download flag is set on the stub.
            SystemInstances.ObjectMgr.SetObject(metaObject, true);
            ((TextListObjectProperty)SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid).GetProperty(TextListDownloadBase.TextListObjectProperty)).DownloadForApplication = download;
            return guid;
        }

        private static IProject NewProject(GMMainForm frame)
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            // GM's add-object filter offers a text list on a controller of firmware 1.4.1.0 or later.
            MainWindowTests.AddDevice(project, 4102, "16A9 0001", "1.4.1.0");
            frame.Show();
            return project;
        }

        [Fact]
        public void AddedTextListIsWrittenByTheBootApplicationCommandIntoTheChosenFolder()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = NewProject(frame);
                Add(frame, project, project.ActiveApplication, "Units", true, "0", "mm", "1", "deg");
                string root = Path.Combine(Path.GetTempPath(), "Boot" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(root);
                try
                {
                    Commands.ExecuteCommand(TypeGuidAttribute.FromType(typeof(HostCreateBootApplicationCommand)).Guid, new[] { root });

                    // The file is named after the list in lower case, in a visu subfolder, with
                    // one id;text line per row.
                    Assert.Equal("0;mm\r\n1;deg\r\n".Replace("\r\n", Environment.NewLine), File.ReadAllText(Path.Combine(root, "visu", "units.txt")));
                }
                finally
                {
                    Directory.Delete(root, true);
                }
            }
        }

        [Fact]
        public void CollectsOnlyDownloadableTextListsOfTheApplication()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = NewProject(frame);
                Guid app = project.ActiveApplication;
                // Only Direct (below the application) and Global (at the project root) qualify.
                // NotForDownload has the flag off, and OtherApplication belongs to the second
                // device's application.
                Add(frame, project, app, "Direct");
                Add(frame, project, app, "NotForDownload", false);
                Add(frame, project, Guid.Empty, "Global");
                MainWindowTests.AddDevice(project, 4102, "16A9 0002", "1.4.1.0");
                Add(frame, project, project.ActiveApplication, "OtherApplication");

                var files = new List<TextListDownloadBase.MemoryDataFile>();
                new TextListDownloadFilesCollector(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, app)).CollectTextListDownloadFiles(new List<string>(), files);

                // The names are sorted because the collection order is not part of the contract.
                Assert.Equal(new[] { "Direct.txt", "Global.txt" }, files.Select(f => f.FileName).OrderBy(n => n));
            }
        }

        [Fact]
        public void ContainerListsAreWrittenWithIdAndTextSwappedOnACopy()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = NewProject(frame);
                var list = new TextListObject();
                list.InsertRow(new TextListRow { ID = "Overheat", Default = "0" }, 0);
                list.InsertRow(new TextListRow { ID = "Stop", Default = "1" }, 1);
                var container = new Container { List = list };
                SystemInstances.ObjectMgr.AddObject(project.Handle, project.ActiveApplication, Guid.NewGuid(), container, "AlarmTexts", -1);
                // The container receives its meta object only from AddObject, so the list gets the
                // same one afterwards.
                list.MetaObject = container.MetaObject;

                var files = new List<TextListDownloadBase.MemoryDataFile>();
                new TextListDownloadFilesCollector(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, project.ActiveApplication)).CollectTextListDownloadFiles(new List<string>(), files);

                var file = files.Single();
                Assert.Equal("Alarms.txt", file.FileName);
                // The stream is rewound before it is read back.
                file.Stream.Position = 0;
                // The file has Default;ID per line, yet the list's own row still has ID
                // "Overheat", so the swap happens only on the written copy.
                Assert.Equal("0;Overheat\r\n1;Stop\r\n".Replace("\r\n", Environment.NewLine), new StreamReader(file.Stream).ReadToEnd());
                Assert.Equal("Overheat", list.GetTextListRowAt(0).ID);
            }
        }
    }
}
