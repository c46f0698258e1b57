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
            // Each call creates a new project, so tests do not share a POU.
            project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            MainWindowTests.AddDevice(project, 4102, "16A9 0001");
            // The POU is added under project.ActiveApplication at position -1.
            return SystemInstances.ObjectMgr.AddObject(project.Handle, project.ActiveApplication, Guid.NewGuid(), new HostPOUObject { Implementation = implementation }, "PLC_PRG", -1);
        }

        /// <summary>The POU opened from the project tree, in the stand-in's code editor.</summary>
        private static HostPOUEditorView OpenCodeEditor(GMMainForm frame, int projectHandle, Guid pou)
        {
            frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(projectHandle, pou));
            return Assert.IsType<HostPOUEditorView>(frame.EditorViewInFront);
        }

        private static List<string> ReportedMessages()
        {
            var reported = new List<string>();
            // Only messages added after this call are collected, so call it before the action
            // under test.
            SystemInstances.MessageStorage.MessageAdded += (category, message) => reported.Add(message.Text);
            return reported;
        }

        [Fact]
        public void GuidanceTakesTheInsertBoxPlaceAndIsEnabledWhenTheCodeEditorHasTheFocus()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                Guid pou = AddPou(new HostSTImplementationObject(), out IProject project);
                ICommand command = SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDINSERTCUSTOMBOX0);
                var smartCoding = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "Smart Coding");
                Assert.Contains(smartCoding.DropDownItems.Cast<ToolStripItem>(), i => i.Text == Resources.COMMAND_NAME_FUNCTIONBLOCKGUIDANCE + "...");
                // The command stays hidden until a POU editor is open.
                Assert.False(command.IsVisible(false));

                // A form that is not shown cannot take the focus. DoEvents lets the show and the
                // focus change take effect.
                frame.Show();
                Application.DoEvents();
                HostPOUEditorView editor = OpenCodeEditor(frame, project.Handle, pou);
                Assert.True(command.IsVisible(false));
                Assert.False(command.Enabled);

                // Panes[1] is the code pane. The command stays disabled until it has the focus.
                editor.Panes[1].Focus();
                Application.DoEvents();
                Assert.True(command.Enabled);
            }
        }

        private static IEnumerable<string> Rows(FunctionBlockGuidance dialog)
        {
            var tree = (TreeGridVewEx)typeof(FunctionBlockGuidance).GetField("_tgvFunctionBlock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            // string.Join writes a null cell as empty, so a group row reads "Motion|".
            return tree.TreeGridView.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToList();
        }

        [Fact]
        public void ShippedCatalogueKeepsTheInstructionsGroupedAndFiltersThemBySearch()
        {
            SpecifiedDeviceType deviceType = GMObjectsHelper.DeviceType;
            using (MainWindowTests.StartHost())
            {
                try
                {
                    AddPou(new HostSTImplementationObject(), out IProject project);
                    // DeviceType is static, so the old value is restored in the finally for the
                    // other tests.
                    GMObjectsHelper.DeviceType = SpecifiedDeviceType.CSGV3;

                    // The dialog's own start after it has found its folder: the program's folder, where 039 ships the catalogue.
                    using (var dialog = new FunctionBlockGuidance(-1, Guid.Empty, false, GMProgrammerDefine.EditorImplementation.ST))
                    {
                        Action<string> run = name => typeof(FunctionBlockGuidance).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null);
                        run("InitializeComponent");
                        // The folder is set after the controls exist and before the table is built
                        // and filled.
                        typeof(FunctionBlockGuidance).GetField("path", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, ComponentManager.Singleton.RootFolder);
                        run("InitializeFunctionBlockTable");
                        run("ReFillFunctionBlockList");
                        var search = (TextBox)typeof(FunctionBlockGuidance).GetField("_txtSearch", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                        // "homing" finds SMC_HOMING, so the search ignores case. Each match is
                        // shown below its group and subgroup rows.
                        search.Text = "homing";
                        Assert.Equal(new[] { "Motion|", "Axis|", "SMC_HOMING|Axis functions" }, Rows(dialog));

                        search.Text = "file.open";
                        Assert.Equal(new[] { "File|", "File|", "FILE.OPEN|File and folder access" }, Rows(dialog));
                    }
                }
                finally
                {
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
                // Exactly one message is reported, the error, and nothing else.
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
                HostPOUEditorView editor = OpenCodeEditor(frame, project.Handle, pou);
                var block = new FunctionBlock { FunctionBlockName = "FB_Move", InstanceName = "inst", EnEno = true };
                // The InOut operand goes to the input pins after the input, and the two outputs
                // take the output pins in order.
                foreach (var operand in new[] { ("a", "x", VarFlag.Input), ("b", "y", VarFlag.InOut), ("q", "z", VarFlag.Output), ("r", "w", VarFlag.Output) })
                {
                    block.AddOperand(new OperandProperty(operand.Item1, operand.Item2, null, string.Empty, operand.Item3));
                }
                var boxCommand = new BoxCommand();

                // The null arguments are filled with the block name and the instance. Because
                // EnEno is set, "eneno" is appended, giving "nwl", "FB_Move", "inst", "box",
                // "eneno".
                ProgramUtil.AddFunctionBlockForNWLEditor(editor, block, boxCommand, new[] { "nwl", null, null, "box" });

                Assert.Equal(new[] { "nwl", "FB_Move", "inst", "box", "eneno" }, boxCommand.Arguments);
                // Pin 0 on each side is EN/ENO and stays null.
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

        /// <summary>
        /// Outputs returns the box itself, so List holds the output pins.
        /// </summary>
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

            /// <summary>
            /// The only network is the ladder itself, and GetTree gives the same box for every
            /// index.
            /// </summary>
            public INetwork[] NetworkList => new INetwork[] { this };

            public int NetworkItemCount => 1;

            public IBoxTree GetTree(int nIndex) => box;
        }

        /// <summary>
        /// This command keeps the arguments of its last ExecuteBatch for the test to read. The
        /// other members only satisfy the interface.
        /// </summary>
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
}
