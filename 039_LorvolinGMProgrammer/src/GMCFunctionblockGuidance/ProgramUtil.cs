/*
 * Inserts a call to a function block, method or function into whichever implementation editor is
 * open (structured text, network, or CFC graphics), using the operand values in a FunctionBlock.
 * For structured text it builds the call as text and writes it at the caret through reflection on
 * the editor control's buffer. For the network editor it runs the given placement command and then
 * fills in the pin expressions. For CFC it swaps the one selected box for a new box, adds variable
 * elements and connects them, all inside one compound action. Each entry point reports exceptions
 * through the message service, and the structured-text and network paths store the edited object
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.STObject;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.TextDocument;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.CFCObject;
using _3S.ElreVia.NWLObject;
using _3S.ElreVia.CFCEditor;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.POUEditor;
using _3S.ElreVia.ActionEditor;
using _3S.ElreVia.TransitionEditor;
using _3S.ElreVia.PropertyEditor;
using _3S.ElreVia.MethodEditor;
using _3S.ElreVia.Core.LanguageModel;

using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMCFunctionblockGuidance
{
    /// <summary>
    /// Stateless helpers. The three public Add methods are the entry points, and every other member
    /// serves them.
    /// </summary>
    public static class ProgramUtil
    {
        /// <summary>
        /// ST言語内ループバック処理
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="functionBlock"></param>
        public static void AddFunctionBlockForSTEditor(IEditor editor, FunctionBlock functionBlock)
        {
            // The same view is used twice: GetPaddingCount reads the caret from it, and the final
            // insert writes into its first child control.
            IEditorView implementationEditorView = GetImplementationEditorView(editor);
            ISTImplementationObject objectImp = null;
            IMetaObject pOUObject = null;
            try
            {
                // GetEditedObject also hands back the owning object in pOUObject, and the finally
                // block writes that object back to the project even if a later step throws.
                objectImp = GMCommonUtil.GetEditedObject(editor.ProjectHandle, editor.ObjectGuid, GMProgrammerDefine.EditorImplementation.ST, out pOUObject) as ISTImplementationObject;
                string parameterString = null;
                if (objectImp != null)
                {
                    // Set by GetPaddingCount to the caret's character offset. The generated text
                    // is later inserted at exactly this offset.
                    int nCaretPosition;
                    //行の先頭からのパディング数取得
                    int Padding = GetPaddingCount(implementationEditorView, objectImp.TextDocument, functionBlock.InstanceName, out nCaretPosition);

                    LStringBuilder parameter = new LStringBuilder();

                    OperandProperty[] operands = functionBlock.GetOperands(default(VarFlag));
                    // An instance name with a type other than MethodCall gives a multi-line
                    // instance call. MethodCall gives a one-line method call. Anything else, such
                    // as an empty instance name, is treated as a plain function call.
                    if (functionBlock.InstanceName != string.Empty && functionBlock.Type != Operator.MethodCall)
                    {
                        // ファンクションブロック
                        int count = 0;
                        // Only Input, InOut and Output operands are written, in array order.
                        // Inputs use ":=" and outputs use "=>". Operands with any other flag are
                        // skipped.
                        foreach (var operand in operands)
                        {
                            count++;
                            // Which entry gets the ending without a comma depends on array
                            // position, not on how many operands are actually written.
                            bool lastOperand = count == operands.Length;
                            if (operand.Flag == VarFlag.InOut || operand.Flag == VarFlag.Input)
                            {
                                CreateParameterForSt(operand, ":=", parameter, Padding, lastOperand);
                            }
                            else if (operand.Flag == VarFlag.Output)
                            {
                                CreateParameterForSt(operand, "=>", parameter, Padding, lastOperand);
                            }
                        }

                        // Example with padding 12 and operands IN1=x, Q=y: "fb1(\n\t\t\tIN1:=x ,
                        // \n\t\t\tQ=>y );\n". The closing parenthesis follows the last parameter.
                        parameterString = string.Format("{0}(\n{1});\n", functionBlock.InstanceName, parameter);
                    }
                    else if (functionBlock.Type == Operator.MethodCall)
                    {
                        // メソッド
                        int dotIndex = functionBlock.FunctionBlockName.IndexOf(".");
                        if (dotIndex >= 0)
                        {
                            // Replaces everything before the first dot with the instance name. For
                            // example, "FB_Motor.Start" with instance "motor1" becomes
                            // "motor1.Start". This changes the caller's FunctionBlock object in
                            // place.
                            functionBlock.FunctionBlockName = string.Concat(functionBlock.InstanceName, functionBlock.FunctionBlockName.Substring(dotIndex, functionBlock.FunctionBlockName.Length - dotIndex).Trim());
                        }

                        int count = 0;
                        foreach (var operand in operands)
                        {
                            count++;
                            bool lastOperand = count == operands.Length;
                            if (operand.Flag == VarFlag.InOut || operand.Flag == VarFlag.Input)
                            {
                                CreateMethodParameterForSt(operand, ":=", parameter, Padding, lastOperand);
                            }
                            else if (operand.Flag == VarFlag.Output)
                            {
                                CreateMethodParameterForSt(operand, "=>", parameter, Padding, lastOperand);
                            }
                        }

                        // Produces one line with no trailing newline, for example
                        // "motor1.Start(speed:=v , done=>d );".
                        parameterString = string.Format("{0}({1});", functionBlock.FunctionBlockName, parameter);
                    }
                    else
                    {
                        // ファンクション
                        int count = 0;
                        foreach (var operand in operands)
                        {
                            count++;
                            // Here the ending without a comma goes to the second-to-last array
                            // element. The check below leaves out of the argument list any Output
                            // operand whose name equals the function's name.
                            bool lastOperand = count == operands.Length - 1;
                            if (operand.Flag == VarFlag.InOut || operand.Flag == VarFlag.Input)
                            {
                                CreateFunctionParameterForSt(operand, ":=", parameter, Padding, lastOperand);
                            }
                            else if (operand.Flag == VarFlag.Output && operand.Name != functionBlock.FunctionBlockName)
                            {
                                CreateFunctionParameterForSt(operand, "=>", parameter, Padding, lastOperand);
                            }
                        }

                        // Function calls are formatted the same way as method calls, but the
                        // parameters are separated by line breaks from
                        // CreateFunctionParameterForSt.
                        parameterString = string.Format("{0}({1});", functionBlock.FunctionBlockName, parameter);
                    }

                    Assembly assembly = null;
                    Type contrlType = null;
                    // 名前空間
                    object control = null;
                    // The editor control type lives in an assembly reached only by reflection.
                    // Both the assembly and the control type are returned through the out
                    // arguments, and only those are used; the returned object is not.
                    object prop = GMCommonUtil.GetAssemblyObject("Controls, Version=3.5.21.10, Culture=neutral, PublicKeyToken=83380e73b2486719", "_3S.CoDeSys.Controls.Controls.SynEdControl", out assembly, out contrlType);

                    // The first child of the implementation view is assumed to be the text editor
                    // control whose type was loaded above. Its Buffer property is then read
                    // through reflection.
                    control = implementationEditorView.Control.Controls[0];
                    PropertyInfo propertyInfo = contrlType.GetRuntimeProperty("Buffer");
                    Type BufferType = assembly.GetType("_3S.CoDeSys.Controls.Controls.Buffer");
                    object buffer = propertyInfo.GetValue(control);
                    var insertMethod = BufferType.GetMethod("Insert");
                    // Calls the buffer's Insert with the caret offset and the generated text. The
                    // returned value is converted to int and kept in result.
                    int result = Convert.ToInt32(insertMethod.Invoke(buffer, new object[] { nCaretPosition, parameterString }));
                }

            }
            catch(Exception exception)
            {
                // Exceptions whose message is empty are not shown to the user.
                if (exception.Message != string.Empty)
                {
                    Engine.MessageService.Error(exception.Message);
                }
            }
            finally
            {
                // The object is stored again only when it is open for modification, so a failed
                // lookup does not cause a write.
                if ((pOUObject != null) && pOUObject.IsToModify)
                {
                    ObjectMgr.SetObject(pOUObject, true, editor);
                }
            }
        }

        /// <summary>
        /// ローレベル言語インスタンス化ファンクションブロックのパラメータをマクロコマンドで配置する場合の各パラメータの配置を行う
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="functionBlock">ファンクションブロック情報</param>
        /// <param name="originalCommand">コマンド</param>
        /// <param name="arguments">DagCommon.InsertEmbeddedInstanceで指定するアルギュメント</param>
        public static void AddFunctionBlockForNWLEditor(IEditor editor, FunctionBlock functionBlock, ICommand originalCommand, string[] arguments)
        {
            // The caller's array is overwritten at positions 1 and 2, so it needs at least three
            // elements. When EnEno is set it needs at least four, so that the insert at index 4 is
            // valid.
            arguments[1] = functionBlock.FunctionBlockName;
            arguments[2] = functionBlock.InstanceName;

            List<string> argumentsList = new List<string>();

            // 既存引数設定
            argumentsList.AddRange(arguments);
            if (functionBlock.EnEno)
            {
                // Adds "eneno" as the fifth argument and shifts the original fifth argument and
                // later ones up by one.
                argumentsList.Insert(4, "eneno");
            }


            // パラメータ付きでインスタンステーブルに配置
            originalCommand.ExecuteBatch(argumentsList.ToArray());

            // By this point the batch command has already placed the instance, so the search below
            // can find it by instance name.
            INWLImplementationObject2 objectImp = null;
            IMetaObject pOUObject = null;
            try
            {
                // ローレベル言語の配置
                objectImp = GMCommonUtil.GetEditedObject(editor.ProjectHandle, editor.ObjectGuid, GMProgrammerDefine.EditorImplementation.NWL, out pOUObject) as INWLImplementationObject2;
                if (objectImp != null)
                {
                    // After Visit, InputList and OutputList are read as the pins of the instance
                    // that has this name. Their order has to match the order of the operands.
                    NWLSearchItem nwlSearchItem = new NWLSearchItem { Name = functionBlock.InstanceName };
                    nwlSearchItem.Visit(objectImp);

                    // インプット
                    OperandProperty[] operands = functionBlock.GetOperands(VarFlag.Input | VarFlag.InOut).ToArray();
                    // i counts operands, and j counts pins. With EnEno set and three input pins
                    // for operands a and b: j=0 is skipped, j=1 gets a, j=2 gets b.
                    int i = 0;
                    for (int j = 0; j < nwlSearchItem.InputList.Count; j++)
                    {
                        // Enで変数未設定のインプットは飛ばす
                        if (functionBlock.EnEno && j == 0)
                        {
                        }
                        else
                        {
                            // 変数設定
                            if ((operands.Length > i) && (!string.IsNullOrEmpty((string)operands[i].Value)))
                            {
                                // A null or empty value leaves the pin expression as it is, but i
                                // still advances, so the following operands stay aligned with
                                // their pins.
                                nwlSearchItem.InputList[j].OperandExpr = operands[i].Value.ToString();
                            }
                            i++;
                        }
                    }

                    // アウトプット
                    operands = functionBlock.GetOperands(VarFlag.Output).ToArray();
                    // Works like the input loop, with its own counter k. A null entry in
                    // OutputList is skipped but still uses up an operand.
                    int k = 0;
                    for (int j = 0; j < nwlSearchItem.OutputList.Count; j++)
                    {
                        // Enoで変数未設定のアウトプットは飛ばす
                        if (functionBlock.EnEno && j == 0)
                        {
                        }
                        else
                        {
                            // 変数設定
                            if ((operands.Length > k) && !string.IsNullOrEmpty((string)operands[k].Value))
                            {
                                if (nwlSearchItem.OutputList[j] != null)
                                {
                                    nwlSearchItem.OutputList[j].OperandExpr = operands[k].Value.ToString();
                                }
                            }
                            k++;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                if (exception.Message != string.Empty)
                {
                    Engine.MessageService.Error(exception.Message);
                }
            }
            finally
            {
                if ((pOUObject != null) && pOUObject.IsToModify)
                {
                    ObjectMgr.SetObject(pOUObject, true, editor);
                }
            }
        }

        /// <summary>
        /// 文字列の長さの列数を返す
        /// </summary>
        /// <param name="projectHandle"></param>
        /// <param name="objectGuid"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private static int StringToGridWidth(int projectHandle, Guid objectGuid, string text)
        {
            // The bitmap only provides a Graphics surface so the text can be measured. Its size
            // does not affect the result.
            var image = new Bitmap(300, 300);
            var g = Graphics.FromImage(image);
            var font = GMCFCFontOptionAccess.Font;
            var fontSize = GMCFCFontOptionAccess.FontSize;

            // The text is measured in the CFC font and font size from the option settings, so the
            // result follows the editor's font settings.
            var textSize = g.MeasureString(text, new Font(font, fontSize));
            var width = (double)textSize.Width;

            image.Dispose();
            g.Dispose();

            int gridSize = GMCommonUtil.GetCFCEditorGridSize(projectHandle, objectGuid);
            // The pixel width is divided by the grid size, rounded up, and a margin of 5 is added.
            // For example, 47.3 pixels on a 10-pixel grid gives 5 + 5 = 10 grid units.
            return Convert.ToInt32(Math.Ceiling(width / gridSize)) + 5;
        }

        /// <summary>
        /// ST言語内に配置するパディング（タブ文字含む）を数を取得する
        /// </summary>
        /// <param name="implementationEditorView"></param>
        /// <param name="textDocument"></param>
        /// <param name="instanceName"></param>
        /// <param name="nCaretPosition"></param>
        /// <returns></returns>
        private static int GetPaddingCount(IEditorView implementationEditorView, ITextDocument textDocument, string instanceName, out int nCaretPosition)
        {
            // The out parameter must be set before anything can throw.
            nCaretPosition = 0;

            IEditorView editorView = Engine.Frame.EditorViewInFront;
            IMetaObject pObjectForRead = ObjectMgr.GetObjectToRead(editorView.Editor.ProjectHandle, editorView.Editor.ObjectGuid);
            Assembly assembly = null;
            Type contrlType = null;

            object control = null;
            // 名前空間
            object prop = GMCommonUtil.GetAssemblyObject("Controls, Version=3.5.21.10, Culture=neutral, PublicKeyToken=83380e73b2486719", "_3S.CoDeSys.Controls.Controls.SynEdControl", out assembly, out contrlType);
            control = implementationEditorView.Control.Controls[0];
            var propertyInfo = contrlType.GetRuntimeProperty("CaretPosition");
            // CaretPosition is read through reflection from the same control type that the insert
            // uses, and it is treated as a character offset into textDocument.
            nCaretPosition = Convert.ToInt32(propertyInfo.GetValue(control));

            var line = textDocument.FindLineByOffset(nCaretPosition);
            var lineOffset = textDocument.GetLineStartOffset(line);
            // Column of the caret plus the instance name plus one, which lines up with the text
            // after "name(". Example: caret at 120, line starting at 112, instance "fb1": 3 + 1 +
            // 8 = 12.
            return instanceName.Length + 1 + (int)(nCaretPosition - lineOffset);
        }

        #region CFC専用メソッド
        /// <summary>
        /// CFC関連のファンクションブロック挿入を行う
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="functionBlock"></param>
        public static void AddFunctionBlockForCFCEditor(IEditor editor, FunctionBlock functionBlock)
        {
            ICFCImplementationObject cfc = null;
            IMetaObject pObject = null;
            try
            {
                // A CFC insert only happens when exactly one box element is selected. That box is
                // the one replaced.
                ICFCBoxElementCell selectedItem = GetCFCBoxElementCell(editor);

                if (selectedItem == null)
                {
                    // Returning early still runs the finally block, so the connection caches are
                    // cleared on every path.
                    return;
                }

                cfc = GMCommonUtil.GetEditedObject(editor.ProjectHandle, editor.ObjectGuid, GMProgrammerDefine.EditorImplementation.CFC, out pObject) as ICFCImplementationObject;

                if (cfc != null)
                {
                    // Null when the object has no pages. In that case the new elements are given
                    // no owning page.
                    ICFCPage cFCPage = GetCFCPage(editor, cfc);
                    AddCFCItem(editor, editor.ObjectGuid, cfc, functionBlock, selectedItem.ItemId, cFCPage);
                }
            }
            catch (Exception exception)
            {
                if (exception.Message != string.Empty)
                {
                    Engine.MessageService.Error(exception.Message);
                }
            }
            finally
            {
                // Runs after success, after a caught exception, and after the early return.
                CDS_61208(editor);
            }
        }

        /// <summary>
        /// Finds the first editor view open on the same object, resolves its implementation view as
        /// a CFC editor, and calls that editor's ClearConnectionCaches method through reflection.
        /// </summary>
        static void CDS_61208(IEditor editorview)
        {
            IMetaObjectStub metaObj = ObjectMgr.GetMetaObjectStub(editorview.ProjectHandle, editorview.ObjectGuid);
            IEditorView[] views = Engine.Frame.GetEditorViews(metaObj);
            IEditorView editorView = views.FirstOrDefault();
            ICFCEditor cfceditor = GetImplementationEditorView(editorView as IEditor) as ICFCEditor;
            if (cfceditor != null)
            {
                Type type = cfceditor.GetType();
                MethodInfo method = type.GetMethod("ClearConnectionCaches");
                // If the editor type has no public ClearConnectionCaches, GetMethod returns null
                // and nothing is called.
                method?.Invoke(cfceditor, null);
            }
        }

        /// <summary>
        /// 選択CFCBoxを取得する
        /// </summary>
        /// <param name="editorView"></param>
        /// <returns></returns>
        public static ICFCBoxElementCell GetCFCBoxElementCell(IEditor editorView)
        {
            IView view = null;

            view = GetImplementationEditorView(editorView);

            if (view != null)
            {
                // Returns from the first graphics control whose selection is exactly one box cell.
                // A selection of several cells, a selection of something other than a box, or no
                // graphics control gives null.
                foreach (var control in view.Control.Controls)
                {
                    if (typeof(GfxEdControl).IsAssignableFrom(control.GetType()))
                    {
                        GfxCellCollection SelectedCells = ((GfxEdControl)control).SelectedCells;
                        if (SelectedCells.Count == 1)
                        {
                            ICFCBoxElementCell cFCBoxElementCell = SelectedCells[0] as ICFCBoxElementCell;
                            if (cFCBoxElementCell != null)
                            {
                                return cFCBoxElementCell;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// CFCPageを取得する
        /// </summary>
        /// <param name="impl"></param>
        /// <returns></returns>
        private static ICFCPage GetCFCPage(IEditor editor, ICFCImplementationObject impl)
        {
            ICFCPage selectPage = null;
            IView view = GetImplementationEditorView(editor);


            // Only paged CFC objects look up a page. For all others, null is returned.
            if (typeof(ICFCSupportsPages).IsAssignableFrom(impl.GetType()))
            {
                foreach (Control pane in view.Panes)
                {
                    if (typeof(ListView).IsAssignableFrom(pane.GetType()))
                    {
                        ListView paneList = pane as ListView;
                        // Uses the first selected item in the first ListView pane. Its Tag must
                        // hold the page index as a long. With nothing selected, indexing throws,
                        // and the caller's catch reports it.
                        var selectPageIndex = (long)paneList.SelectedItems[0].Tag;
                        selectPage = GMCommonUtil.GetCFCPage(impl, selectPageIndex);
                        break;
                    }
                }
            }
            return selectPage;
        }

        /// <summary>
        /// CFCTextを生成する
        /// </summary>
        /// <param name="text"></param>
        /// <param name="modifiable"></param>
        /// <returns></returns>
        private static ICFCText CreateCFCText(string text, bool modifiable = true)
        {
            // Components are created through the component manager from fixed GUIDs, not with
            // constructors.
            ICFCText iCFCText = ComponentManager.Singleton.CreateInstance<ICFCText>(GMProgrammerGuidDefine.GUIDCFCTEXT);

            iCFCText.Text = text;
            // Labels made by the box's own code, EN and ENO, are created with modifiable set to
            // false. Pin names and box titles keep the default of true.
            iCFCText.Modifiable = modifiable;
            return iCFCText;
        }

        /// <summary>
        /// CFCElementを生成する
        /// </summary>
        /// <param name="elementGuid"></param>
        /// <param name="text"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="cFCPage"></param>
        /// <returns></returns>
        private static ICFCElement CreateCFCElement(Guid elementGuid, string text, int x, int y, ICFCPage cFCPage)
        {
            // Returning null for a missing variable name means no element is placed or connected
            // for that operand.
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            ICFCElement iCFCElement = ComponentManager.Singleton.CreateInstance<ICFCElement>(elementGuid);
            (iCFCElement.Texts[0] as ICFCText).Text = text;
            // Only the position is set. Width and height are left at zero.
            iCFCElement.Bounds = new Rectangle(x, y, 0, 0);


            if (cFCPage != null)
            {
                ((ICFCElement2)iCFCElement).OwningPage = cFCPage;
            }
            return iCFCElement;
        }

        /// <summary>
        /// UI上で選択しているオブジェクト
        /// </summary>
        /// <param name="editor"></param>
        /// <returns></returns>
        private static ICFCEditor GetCFCEditor(IEditor editor)
        {
            IView view = GetImplementationEditorView(editor);
            ICFCEditor cfcEditor = view as ICFCEditor;
            if (cfcEditor != null)
            {
                return cfcEditor;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// CFC表示を行う際に必要なIViewオブジェクト生成
        /// </summary>
        /// <param name="editor"></param>
        /// <returns></returns>
        private static IEditorView GetImplementationEditorView(IEditor editor)
        {
            // The editor's interfaces are checked in this order, and the first match wins. Editors
            // of other kinds give null, which makes the callers fail or skip.
            if (typeof(IPOUEditor).IsAssignableFrom(editor.GetType()))
            {
                return ((IPOUEditor)editor).ImplementationEditorView;
            }
            else if (typeof(IActionEditor).IsAssignableFrom(editor.GetType()))
            {
                // Action and transition editors expose the implementation view only as a runtime
                // property named ImplementationEditorView, so it is read through reflection.
                var type = editor.GetType();
                var propInfo = type.GetRuntimeProperty("ImplementationEditorView");
                return (IEditorView)propInfo.GetValue(editor);
            }
            else if (typeof(ITransitionEditor).IsAssignableFrom(editor.GetType()))
            {
                var type = editor.GetType();
                var propInfo = type.GetRuntimeProperty("ImplementationEditorView");
                return (IEditorView)propInfo.GetValue(editor);
            }
            else if (typeof(IPropertyEditor).IsAssignableFrom(editor.GetType()))
            {
                // A property editor is treated as its own implementation view.
                return ((IEditorView)editor);
            }
            else if (typeof(IMethodEditor).IsAssignableFrom(editor.GetType()))
            {
                return ((IMethodEditor)editor).ImplementationEditorView;
            }
            else if (typeof(IPropertyAccessorEditor).IsAssignableFrom(editor.GetType()))
            {
                return ((IPropertyAccessorEditor)editor).ImplementationEditorView;
            }
            return null;
        }

        /// <summary>
        /// CFCElementを生成する
        /// 古いバージョンしかないためパラメータの接続はやめる
        /// </summary>
        /// <param name="objectGuid"></param>
        /// <param name="cfc"></param>
        /// <param name="functionBlock"></param>
        private static void AddCFCItem(IEditor editor, Guid objectGuid, ICFCImplementationObject cfc, FunctionBlock functionBlock, long itemId, ICFCPage cFCPage)
        {
            try
            {
                #region CFCエレメント生成
                // 部品配置
                ICFCEditor cfceditor = GetCFCEditor(editor);

                Type type = cfceditor.GetType();
                // The compound action is looked up here but only started after the selected item's
                // position has been read.
                MethodInfo method = type.GetMethod("BeginCompoundAction");

                OperandProperty[] inoutOperands = functionBlock.GetOperands(VarFlag.Input | VarFlag.InOut);
                OperandProperty[] outputOperands = functionBlock.GetOperands(VarFlag.Output);

                // 配置するエレメントのボックス部分生成

                ICFCElement cFCElement = ComponentManager.Singleton.CreateInstance<ICFCElement>(GMProgrammerGuidDefine.GUIDCFCBOXELEMENT);
                // The new box is set up as a call of a function block instance.
                cFCElement.KindOfCall = KindOfCall.CallFBInstance;

                // With EN/ENO the enable pins are added first, so they take index 0 in Inputs and
                // in Outputs. This is why the connection code below adds 1 to each pin index.
                if (functionBlock.EnEno)
                {
                    // ENピンを持つ場合はENピンとENOピンを追加
                    cFCElement.EnEno = true;
                    ICFCPin cFCPinInputEn = ComponentManager.Singleton.CreateInstance<ICFCPin>(GMProgrammerGuidDefine.GUIDCFCINPUTPIN);
                    cFCElement.Inputs.Add(cFCPinInputEn);

                    ICFCPin cFCPinOutputEno = ComponentManager.Singleton.CreateInstance<ICFCPin>(GMProgrammerGuidDefine.GUIDCFCOUTPUTPIN);
                    cFCElement.Outputs.Add(cFCPinOutputEno);
                }

                // Inputピンの数を数えるついでにテキストの長さを取得しておく
                int InputMaxLength = 0;
                List<ICFCText> texts = new List<ICFCText>();
                foreach (var operand in inoutOperands)
                {
                    // The widest input value, in grid cells, sets how far left of the box the
                    // input variables are placed. An input without a variable (null value) is
                    // measured as empty text.
                    InputMaxLength = Math.Max(StringToGridWidth(editor.ProjectHandle,objectGuid,  (string)operand.Value), InputMaxLength);
                    // Each Input or InOut operand gets exactly one pin of the matching kind, in
                    // the same order as inoutOperands.
                    if (operand.Flag == VarFlag.InOut)
                    {
                        ICFCPin cFCPinHoge2 = ComponentManager.Singleton.CreateInstance<ICFCPin>(GMProgrammerGuidDefine.GUIDCFCINOUTPUTPIN);
                        cFCElement.Inputs.Add(cFCPinHoge2);
                    }
                    if (operand.Flag == VarFlag.Input)
                    {
                        ICFCPin cFCPinInput = ComponentManager.Singleton.CreateInstance<ICFCPin>(GMProgrammerGuidDefine.GUIDCFCINPUTPIN);
                        cFCElement.Inputs.Add(cFCPinInput);
                    }
                    // Pin labels are collected first and added to the box only after the EN label.
                    var cFCTextInput = CreateCFCText(operand.Name);
                    texts.Add(cFCTextInput);
                }

                List<ICFCText> outtexts = new List<ICFCText>();
                foreach (var operand in outputOperands)
                {
                    ICFCPin cFCPinOutput = ComponentManager.Singleton.CreateInstance<ICFCPin>(GMProgrammerGuidDefine.GUIDCFCOUTPUTPIN);
                    cFCElement.Outputs.Add(cFCPinOutput);
                    var cFCTextOutput = CreateCFCText(operand.Name);
                    outtexts.Add(cFCTextOutput);
                }

                // The order of the box texts is: EN, input names, ENO, output names, type name,
                // instance name.
                if (functionBlock.EnEno)
                {
                    // ENピンを持つ場合はENというテキストを左端に挿入
                    var cFCTextEn = CreateCFCText("EN", false);
                    cFCElement.Texts.Add(cFCTextEn);
                }

                // 左のピンの名前をテキストの先頭から追加
                foreach (var textOutput in texts)
                {
                    cFCElement.Texts.Add(textOutput);
                }

                if (functionBlock.EnEno)
                {
                    // ENOのテキストを右端に挿入
                    var cFCTextEno = CreateCFCText("ENO", false);
                    cFCElement.Texts.Add(cFCTextEno);
                }

                // 右のピンの名前をテキストの先頭から追加
                foreach (var textOutput in outtexts)
                {
                    cFCElement.Texts.Add(textOutput);
                }

                // BOX部分の中央にファンクション名を挿入
                cFCElement.Texts.Add(CreateCFCText(functionBlock.FunctionBlockName));
                cFCElement.Texts.Add(CreateCFCText(functionBlock.InstanceName));

                // 入力ピンの要素の生成

                // 配置先を選択しているアイテムの位置として取り出す
                int index = cfc.Items.IndexOf(itemId);
                // The selected item's ID, wrapped in an array for Remove.
                long[] ItemId = new long[] { itemId };

                // 配置要素の左側の位置
                var AddElemntLeft = cfc.Items[index].Bounds.X;
                // 配置要素の上側の位置。上ピンが２つある場合はこの値から２つ下
                var AddElemntTop = cfc.Items[index].Bounds.Y;

                // 上と左の値を取得したら一度削除
                method.Invoke(cfceditor, null);
                // The selected item is removed after the compound action has started. The removal,
                // the inserts and the connections are all enclosed by BeginCompoundAction and
                // EndCompoundAction.
                cfceditor.ViewModel.Remove(ItemId, true);

                // 選択していたアイテム情報を作成した要素おBounds値として使用
                cFCElement.Bounds = new Rectangle(AddElemntLeft, AddElemntTop, 0, 0);

                // Only the box's own page assignment is set here. The variable elements get theirs
                // in CreateCFCElement.
                if (cFCPage != null)
                {
                    // ページがある場合は配置
                    ((ICFCElement2)cFCElement).OwningPage = cFCPage;
                }

                // 配置
                cfceditor.ViewModel.Insert(cFCElement, index, true);
                // The box takes the removed item's old index. Each following element is inserted
                // right after the one before it.
                index++;
                #endregion
                #region CFCピン生成
                // 繋がっている要素側の要素を配置
                var EditorInputList = new Dictionary<int, ICFCElement>();
                // Both maps are keyed by operand index, not by the order of insertion, so each
                // element can be connected to the pin at that operand's position.
                var EditorOutputList = new Dictionary<int, ICFCElement>();

                // 入力ピンのi要素の配置先
                int AddLeft = (AddElemntLeft - InputMaxLength) >= 0 ? AddElemntLeft - InputMaxLength : 0;
                // Variables start two rows below the box's top edge. Each operand moves down by
                // one row.
                int AddTop = AddElemntTop + 2;

                // 出力ピンのi要素の配置先
                int AddOutLeft = AddElemntLeft + 15 + 2;
                // Output variables are placed a fixed 17 grid units to the right of the box's left
                // edge.
                int AddOutTop = AddElemntTop + 2;

                for (int i = 0; i < inoutOperands.Length; i++)
                {
                    ICFCElement cFCElementInOutInput = CreateCFCElement(GMProgrammerGuidDefine.GUIDCFCINPUTELEMENT, (string)inoutOperands[i].Value, AddLeft, AddTop, cFCPage);

                    if (cFCElementInOutInput != null)
                    {
                        cfceditor.ViewModel.Insert(cFCElementInOutInput, index, false);
                        EditorInputList.Add(i, cFCElementInOutInput);
                        index++;
                    }
                    // The row moves forward even when no element was created, so every variable
                    // stays level with its operand's pin.
                    AddTop++;
                }

                for (int i = 0; i < outputOperands.Length; i++)
                {
                    ICFCElement cFCElementOutput = CreateCFCElement(GMProgrammerGuidDefine.GUIDCFCOUTPUTELEMENT, (string)outputOperands[i].Value, AddOutLeft, AddOutTop, cFCPage);

                    if (cFCElementOutput != null)
                    {
                        cfceditor.ViewModel.Insert(cFCElementOutput, index, false);
                        EditorOutputList.Add(i, cFCElementOutput);
                        index++;
                    }
                    AddOutTop++;
                }

                // Each input variable's first output pin is connected to the box input at the same
                // operand index.
                foreach(var item in EditorInputList)
                {
                    ICFCConnection cFCConnectionInOut = ComponentManager.Singleton.CreateInstance<ICFCConnection>(GMProgrammerGuidDefine.GUIDCFCCONNECTION);
                    cFCConnectionInOut.SourcePin = EditorInputList[item.Key].Outputs[0] as ICFCPin;
                    // With EN/ENO occupying pin 0, the operand's own pin is one position further on.
                    cFCConnectionInOut.DestinationPin = cFCElement.Inputs[item.Key + (functionBlock.EnEno ? 1 : 0)] as ICFCPin;
                    cfceditor.ViewModel.Connect(cFCConnectionInOut.SourcePinId, cFCConnectionInOut.DestinationPinId);
                }

                foreach (var item in EditorOutputList)
                {
                    ICFCConnection cFCConnectionOut1 = ComponentManager.Singleton.CreateInstance<ICFCConnection>(GMProgrammerGuidDefine.GUIDCFCCONNECTION);
                    // Box output pins are shifted past ENO in the same way as the inputs. Each one
                    // is connected to the first input of its output variable.
                    cFCConnectionOut1.SourcePin = cFCElement.Outputs[item.Key + (functionBlock.EnEno ? 1 : 0)] as ICFCPin;
                    cFCConnectionOut1.DestinationPin = EditorOutputList[item.Key].Inputs[0] as ICFCPin;
                    cfceditor.ViewModel.Connect(cFCConnectionOut1.SourcePinId, cFCConnectionOut1.DestinationPinId);
                }
                #endregion

                // 最後に複合操作を終了する
                MethodInfo EndCompoundActionM = type.GetMethod("EndCompoundAction");
                // Ends the compound action started before the removal.
                EndCompoundActionM.Invoke(cfceditor, null);
            }
            catch (Exception exception)
            {
                if (exception.Message != string.Empty)
                {
                    Engine.MessageService.Error(exception.Message);
                }
            }
        }

        private static bool CreateParameterForSt(OperandProperty operand, string connection, LStringBuilder parameter, int padding, bool lastoperands)
        {
            // One tab for every four characters of padding, rounded up. For example, padding 12
            // gives three tabs and padding 13 gives four.
            var nindentCount = Convert.ToInt32(Math.Ceiling(padding / 4.0d));
            parameter.Append(new string('\t', nindentCount));
            parameter.Append(operand.Name + connection + operand.Value.ToString());
            // The last entry ends with a single space. The others end with " , " and a line break
            // from AppendLine.
            if (lastoperands)
            {
                parameter.Append(" ");
            }
            else
            {
                parameter.Append(" ");
                parameter.Append(",");
                parameter.AppendLine(" ");
            }
            
            // The builder has just had text appended, so this returns true whenever the operand
            // text is not empty.
            return parameter.Length != 0;
        }

        private static bool CreateFunctionParameterForSt(OperandProperty operand, string connection, LStringBuilder parameter, int padding, bool lastoperands)
        {
            // Same layout as CreateParameterForSt but without indentation. The padding argument is
            // not read.
            parameter.Append(operand.Name + connection + operand.Value.ToString());
            if (lastoperands)
            {
                parameter.Append(" ");
            }
            else
            {
                parameter.Append(" ");
                parameter.Append(",");
                parameter.AppendLine(" ");
            }

            return parameter.Length != 0;
        }

        private static bool CreateMethodParameterForSt(OperandProperty operand, string connection, LStringBuilder parameter, int padding, bool lastoperands)
        {
            parameter.Append(operand.Name + connection + operand.Value.ToString());
            if (lastoperands)
            {
                parameter.Append(" ");
            }
            else
            {
                parameter.Append(" ");
                parameter.Append(",");
                // Method parameters stay on one line, separated by " , " with no line break.
                parameter.Append(" ");
            }

            return parameter.Length != 0;
        }
    }
}
