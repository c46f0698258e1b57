using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Host;
using _3S.ElreVia.ImplementationObject;
using _3S.ElreVia.NWLObject;
using _3S.ElreVia.POUEditor;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCFunctionblockGuidance;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMFunctionblockGuidance.FunctionBlockHelp;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMFunctionblockGuidanceTests
    {
        /// <summary>A POU "PLC_PRG" with the given implementation under the project's application.</summary>
        private static Guid AddPou(IImplementationObject implementation, out IProject project)
        {
            project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            MainWindowTests.AddDevice(project, 4102, "16A9 0001");
            return SystemInstances.ObjectMgr.AddObject(project.Handle, project.ActiveApplication, Guid.NewGuid(), new HostPOUObject { Implementation = implementation }, "PLC_PRG", -1);
        }

        private static CodeEditorView OpenCodeEditor(GMMainForm frame, int projectHandle, Guid pou) =>
            (CodeEditorView)frame.OpenEditorView(SystemInstances.ObjectMgr.GetObjectToRead(projectHandle, pou), TypeGuidAttribute.FromType(typeof(CodeEditorFactory)).Guid);

        private static List<string> ReportedMessages()
        {
            var reported = new List<string>();
            SystemInstances.MessageStorage.MessageAdded += (category, message) => reported.Add(message.Text);
            return reported;
        }

        [Fact]
        public void GuidanceTakesTheInsertBoxPlaceInTheMenuForACodeEditorInFrontAndReportsADialogThatCannotStart()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                Guid pou = AddPou(new HostSTImplementationObject(), out IProject project);
                ICommand command = SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDINSERTCUSTOMBOX0);
                var smartCoding = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "Smart Coding");
                ToolStripItem item = smartCoding.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Resources.COMMAND_NAME_FUNCTIONBLOCKGUIDANCE + "...");
                Assert.False(command.IsVisible(false));

                OpenCodeEditor(frame, project.Handle, pou);
                Assert.True(command.IsVisible(false));

                // The test host has no entry assembly, so the dialog cannot find its catalogue.
                List<string> reported = ReportedMessages();
                item.PerformClick();
                Assert.Equal(new[] { "Failed to start function block guidance." }, reported);
            }
        }

        [Fact]
        public void CatalogueKeepsTheControllersInstructionsGroupedAndFiltersThemBySearch()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            SpecifiedDeviceType deviceType = GMObjectsHelper.DeviceType;
            using (MainWindowTests.StartHost())
            {
                try
                {
                    Directory.CreateDirectory(folder);
                    File.WriteAllLines(Path.Combine(folder, "GMFunctionBlockList_en.csv"), new[]
                    {
                        "Group1,Group2,Name,Description,GL1R,GL1,GV3",
                        "Timer,Standard,TON,On delay,1,1,1",
                        "Timer,Standard,TOF,Off delay,1,1,0",
                        "Motion,Single axis,MC_Power,Power stage,1,1,1",
                    });
                    AddPou(new HostSTImplementationObject(), out IProject project);
                    GMObjectsHelper.DeviceType = SpecifiedDeviceType.CSGV3;

                    // The dialog's own start after it has found its folder (the program's folder).
                    using (var dialog = new FunctionBlockGuidance(-1, Guid.Empty, false, GMProgrammerDefine.EditorImplementation.ST))
                    {
                        Func<string, object> field = name => typeof(FunctionBlockGuidance).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                        Action<string> run = name => typeof(FunctionBlockGuidance).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null);
                        run("InitializeComponent");
                        typeof(FunctionBlockGuidance).GetField("path", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, folder);
                        run("InitializeFunctionBlockTable");
                        run("ReFillFunctionBlockList");

                        var tree = (TreeGridVewEx)field("_tgvFunctionBlock");
                        Func<IEnumerable<string>> rows = () => tree.TreeGridView.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)));
                        Assert.Equal(new[] { "Timer|", "Standard|", "TON|On delay", "Motion|", "Single axis|", "MC_Power|Power stage" }, rows());

                        ((TextBox)field("_txtSearch")).Text = "power";
                        Assert.Equal(new[] { "Motion|", "Single axis|", "MC_Power|Power stage" }, rows());
                    }
                }
                finally
                {
                    Directory.Delete(folder, true);
                    GMObjectsHelper.DeviceType = deviceType;
                }
            }
        }

        [Fact]
        public void InstructionHelpFromTheHelpMenuReportsThatTheHelpIsNotInstalled()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                var help = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "Help");
                Assert.Contains(help.DropDownItems.Cast<ToolStripItem>(), i => i.Text == Resources.FBHelpDocCommand_Description);

                List<string> reported = ReportedMessages();
                frame.RunCommand(TypeGuidAttribute.FromType(typeof(FunctionBlockHelpDocumentCommand)).Guid);
                Assert.Equal(new[] { Resources.FBHelpDocCommand_Error }, reported);
            }
        }

        [Fact]
        public void LadderInsertionPassesTheBlockToTheBoxCommandAndFillsEveryPinBesideEnEno()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                Box box = new Box("inst", inputs: 3, outputs: 3);
                Guid pou = AddPou(new Ladder(box), out IProject project);
                CodeEditorView editor = OpenCodeEditor(frame, project.Handle, pou);
                var block = new FunctionBlock { FunctionBlockName = "FB_Move", InstanceName = "inst", EnEno = true };
                foreach (var operand in new[] { ("a", "x", VarFlag.Input), ("b", "y", VarFlag.InOut), ("q", "z", VarFlag.Output), ("r", "w", VarFlag.Output) })
                {
                    block.AddOperand(new OperandProperty(operand.Item1, operand.Item2, null, string.Empty, operand.Item3));
                }
                var boxCommand = new BoxCommand();

                ProgramUtil.AddFunctionBlockForNWLEditor(editor, block, boxCommand, new[] { "nwl", null, null, "box" });

                Assert.Equal(new[] { "nwl", "FB_Move", "inst", "box", "eneno" }, boxCommand.Arguments);
                Assert.Equal(new[] { null, "x", "y" }, box.InputItemList.Select(i => ((IBoxTreeOperand)i).Operand.OperandExpr));
                Assert.Equal(new[] { null, "z", "w" }, box.Outputs.List.Select(o => o.OperandExpr));
            }
        }

        private class Operand : IOperand
        {
            public string OperandExpr { get; set; }
        }

        private class OperandItem : IBoxTreeOperand
        {
            public IOperand Operand { get; } = new Operand();

            public bool IsOperand() => true;
        }

        private class Box : IBoxTreeBox, IBoxOutputs
        {
            public Box(string instance, int inputs, int outputs)
            {
                Instance = new Operand { OperandExpr = instance };
                InputItemList = Enumerable.Range(0, inputs).Select(i => (IBoxTree)new OperandItem()).ToArray();
                List = Enumerable.Range(0, outputs).Select(i => (IOperand)new Operand()).ToArray();
            }

            public IOperand Instance { get; }

            public IBoxTree[] InputItemList { get; }

            public IBoxOutputs Outputs => this;

            public IOperand[] List { get; }

            public bool IsOperand() => false;
        }

        private class Ladder : INWLImplementationObject2, INetwork
        {
            private readonly IBoxTree box;

            public Ladder(IBoxTree box) => this.box = box;

            public INetwork[] NetworkList => new INetwork[] { this };

            public int NetworkItemCount => 1;

            public IBoxTree GetTree(int nIndex) => box;
        }

        private class BoxCommand : IStandardCommand
        {
            public string[] Arguments;

            public Guid Category => Guid.Empty;

            public string Name => "Insert Box";

            public string Description => Name;

            public string ToolTipText => Name;

            public Icon SmallIcon => null;

            public Icon LargeIcon => null;

            public bool Enabled => true;

            public string[] BatchCommand => new string[0];

            public void AddedToUI()
            {
            }

            public void RemovedFromUI()
            {
            }

            public string[] CreateBatchArguments() => new string[0];

            public void ExecuteBatch(string[] arguments) => Arguments = arguments;

            public bool IsVisible(bool bContextMenu) => true;
        }
    }

    /// <summary>A code editor of a POU: in the host it is the IDE's POU editor, which is not rebuilt.</summary>
    [TypeGuid("{5C0E7A3B-2D41-4F86-9B17-8E3A6D0C4F29}")]
    public class CodeEditorFactory : IEditorViewFactory
    {
        public string Name => "Code editor";

        public string Description => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes) => false;

        public IEditorView Create() => new CodeEditorView();
    }

    public class CodeEditorView : UserControl, IEditorView, IEditor, IPOUEditor
    {
        public int ProjectHandle { get; private set; }

        public Guid ObjectGuid { get; private set; }

        public IEditor Editor => this;

        public IEditorView ImplementationEditorView => this;

        public Control Control => this;

        public Control[] Panes => new Control[0];

        public string Caption => "PLC_PRG";

        public string Description => Caption;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public DockingPosition DefaultDockingPosition => DockingPosition.Document;

        public DockingPosition PossibleDockingPositions => DockingPosition.Document;

        public bool CanExecuteStandardCommand(Guid commandGuid) => false;

        public void ExecuteStandardCommand(Guid commandGuid)
        {
        }

        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
        }

        public void Reload()
        {
        }
    }
}
