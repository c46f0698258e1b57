using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Host;
using _3S.ElreVia.OnlineCommands;
using _3S.ElreVia.TextList;
using _3S.ElreVia.TextList.SyncDownload;
using Xunit;

namespace GMProgrammer.Tests
{
    public class TextListTests
    {
        private class Row : ITextListRow
        {
            public string ID { get; set; }
            public string Default { get; set; }
        }

        private class TextList : ITextListObject4, ITextListObjectProperty4
        {
            public List<Row> Rows = new List<Row>();
            public IMetaObject MetaObject { get; set; }
            public bool CanRename => true;
            public bool DownloadForApplication { get; set; } = true;
            public int Count => Rows.Count;
            public ITextListRow GetTextListRowAt(int nIndex) => Rows[nIndex];
            public void Dump(TextWriter writer) => Dump(writer, '\t');
            public void Dump(TextWriter writer, char chSeparator) => Rows.ForEach(r => writer.WriteLine(r.ID + chSeparator + r.Default));
            public object Clone() => new TextList { MetaObject = MetaObject, Rows = Rows.Select(r => new Row { ID = r.ID, Default = r.Default }).ToList() };
        }

        private class Container : IObject, ITextListObjectContainer, ITextListObjectImplementation
        {
            public TextList List;
            public IMetaObject MetaObject { get; set; }
            public bool CanRename => true;
            public string TextListName => "Alarms";
            public ITextListObject TextListObject => List;
            public IEnumerable<ITextListObjectImplementation> TextListObjectImplementations => new[] { this };
        }

        private static Guid Add(IProject project, Guid parent, string name, IObject obj, bool download = true)
        {
            Guid guid = SystemInstances.ObjectMgr.AddObject(project.Handle, parent, Guid.NewGuid(), obj, name, -1);
            if (obj is TextList list)
            {
                list.DownloadForApplication = download;
                ((HostMetaObject)SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid)).AddProperty(TextListDownloadBase.TextListObjectProperty, list);
            }
            return guid;
        }

        private static TextList List(params string[] idsAndTexts) => new TextList { Rows = Enumerable.Range(0, idsAndTexts.Length / 2).Select(i => new Row { ID = idsAndTexts[2 * i], Default = idsAndTexts[2 * i + 1] }).ToList() };

        private static IProject NewProject()
        {
            MainWindowTests.StartHost().Dispose();
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            MainWindowTests.AddDevice(project, 4102, "16A9 0001");
            return project;
        }

        [Fact]
        public void BootApplicationProviderWritesTheTextListsIntoTheVisuFolder()
        {
            IProject project = NewProject();
            Add(project, project.ActiveApplication, "Units", List("0", "mm", "1", "deg"));
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "boot"));
            try
            {
                Guid type = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IOfflineBootApplicationFilesProvider).FullName, null).Single();
                var provider = ComponentManager.Singleton.CreateInstance<IOfflineBootApplicationFilesProvider>(type);
                provider.CreateOfflineBootApplicationFiles(project.Handle, project.ActiveApplication, Path.Combine(root, "boot", "application.app"));

                string file = Directory.GetFiles(root, "*.txt", SearchOption.AllDirectories).Single();
                Assert.Equal("units.txt", Path.GetFileName(file));
                Assert.Equal("visu", Path.GetFileName(Path.GetDirectoryName(file)).TrimEnd('\\'));
                Assert.Equal("0;mm\r\n1;deg\r\n".Replace("\r\n", Environment.NewLine), File.ReadAllText(file));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void CollectsOnlyDownloadableTextListsOfTheApplication()
        {
            IProject project = NewProject();
            Guid app = project.ActiveApplication;
            Add(project, app, "Direct", List());
            Add(project, app, "NotForDownload", List(), false);
            Add(project, Guid.Empty, "Global", List());
            Add(project, Add(project, app, "Owner", List(), false), "Nested", List());
            MainWindowTests.AddDevice(project, 4102, "16A9 0002");
            Add(project, project.ActiveApplication, "OtherApplication", List());

            var files = new List<TextListDownloadBase.MemoryDataFile>();
            new TextListDownloadFilesCollector(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, app)).CollectTextListDownloadFiles(new List<string>(), files);

            Assert.Equal(new[] { "Direct.txt", "Global.txt", "Nested.txt" }, files.Select(f => f.FileName).OrderBy(n => n));
        }

        [Fact]
        public void ContainerListsAreWrittenWithIdAndTextSwappedOnACopy()
        {
            IProject project = NewProject();
            var container = new Container { List = List("Overheat", "0", "Stop", "1") };
            Add(project, project.ActiveApplication, "AlarmTexts", container);
            container.List.MetaObject = container.MetaObject;

            var files = new List<TextListDownloadBase.MemoryDataFile>();
            new TextListDownloadFilesCollector(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, project.ActiveApplication)).CollectTextListDownloadFiles(new List<string>(), files);

            var file = files.Single();
            Assert.Equal("Alarms.txt", file.FileName);
            file.Stream.Position = 0;
            Assert.Equal("0;Overheat\r\n1;Stop\r\n".Replace("\r\n", Environment.NewLine), new StreamReader(file.Stream).ReadToEnd());
            Assert.Equal("Overheat", container.List.Rows[0].ID);
        }
    }
}
