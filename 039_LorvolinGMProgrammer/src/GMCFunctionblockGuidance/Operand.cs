/*
 * Shows a function block's operands in a WinForms PropertyGrid and lets the user pick a variable
 * for each one. OperandPropertyGrid holds OperandProperty items and, each time the grid asks for
 * properties, wraps every item in an OperandPropertyDescriptor that reads and writes Value
 * straight on that item. The descriptor hands out an OperandValueEditor, which opens the input
 * assistant dialog filtered to variables of the operand's type class and returns the chosen name
 * as a string. NWLSearchItem separately walks the networks of an NWL implementation and collects
 * the inputs and outputs of boxes whose instance expression equals its Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Controls;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.NWLObject;

using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMCFunctionblockGuidance
{
    /// <summary>
    /// プロパティグリッドの要素クラスです。
    /// </summary>
    public class OperandProperty
    {
        /// <summary>
        /// オペランドプロパティインスタンスを生成します。
        /// </summary>
        /// <param name="instructionName">パラメータ　オペランド名</param>
        /// <param name="value">オペランド値</param>
        /// <param name="type">型</param>
        /// <param name="description">説明</param>
        /// <param name="flag">フラグ</param>
        public OperandProperty(string instructionName, object value, IType type, string description, VarFlag flag)
        {
            Name = instructionName;
            Value = value;
            OriginType = type;
            Description = description;
            Flag = flag;
            // Input gets one leading tab, InOut two and Output none, so the three category names
            // differ in sort order while looking the same in the grid. Any other flag value
            // matches no case and leaves Category null.
            switch (flag)
            {
                case VarFlag.Input:
                    Category = '\t'.ToString() + GMCommon.Properties.Resources.OPERAND_CATEGORY_INPUT;
                    break;
                case VarFlag.Output:
                    Category = GMCommon.Properties.Resources.OPERAND_CATEGORY_OUTPUT;
                    break;
                case VarFlag.InputOutput:
                    Category = '\t'.ToString() + '\t'.ToString() + GMCommon.Properties.Resources.OPERAND_CATEGORY_INOUT;
                    break;
            }
        }

        /// <summary>
        /// オペランド名
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// オペランド値
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// 3S型
        /// </summary>
        public IType OriginType { get; }

        /// <summary>
        /// システム型
        /// </summary>
        public Type Type { get => typeof(string); }

        /// <summary>
        /// 説明
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// カテゴリ
        /// </summary>
        public string Category { get; }

        /// <summary>
        /// フラグ
        /// </summary>
        public VarFlag Flag { get; }
    }


    /// <summary>
    /// プロパティグリッドの要素のディスクリプタクラスです。
    /// </summary>
    internal class OperandPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// This is the same object the grid collection holds, so SetValue changes the value the
        /// caller reads back from its own OperandProperty list.
        /// </summary>
        private readonly OperandProperty operandProperty;

        /// <summary>
        /// property.Name becomes the descriptor's name. attrs may be null, as OperandPropertyGrid
        /// passes.
        /// </summary>
        public OperandPropertyDescriptor(ref OperandProperty property, Attribute[] attrs) : base(property.Name, attrs)
        {
            operandProperty = property;
        }

        /// <summary>
        /// This is set by the object initializer in OperandPropertyGrid.GetProperties and only read
        /// by GetEditor, which passes it on to the editor. If it is never set, it stays 0.
        /// </summary>
        public int ProjectHandle { private get; set; }

        public Guid ObjectGuid { private get; set; }

        public IType OriginType => operandProperty.OriginType;

        public override bool IsReadOnly => false;

        public override string Description => operandProperty.Description;

        /// <summary>
        /// The component argument is ignored by every accessor below, because the value lives in
        /// operandProperty and not on a component.
        /// </summary>
        public override Type ComponentType => null;

        public override string Category => operandProperty.Category;

        public override string DisplayName => operandProperty.Name;

        public override Type PropertyType => operandProperty.Type;


        /// <summary>
        /// Reset is not supported. ResetValue therefore does nothing.
        /// </summary>
        public override bool CanResetValue(object component) => false;

        public override object GetValue(object component) => operandProperty.Value;

        public override void ResetValue(object component)
        {

        }

        /// <summary>
        /// Returning false makes the grid show every value in normal rather than bold type.
        /// </summary>
        public override bool ShouldSerializeValue(object component) => false;

        public override void SetValue(object component, object value)
        {
            operandProperty.Value = value;
        }

        /// <summary>
        /// A new editor is built on each call whatever editorBaseType is asked for. It carries this
        /// descriptor's project handle, object Guid and 3S type.
        /// </summary>
        public override object GetEditor(Type editorBaseType)
        {
            return new OperandValueEditor(ProjectHandle, operandProperty.OriginType, ObjectGuid);
        }
    }


    /// <summary>
    /// オペランド値エディタクラスです。
    /// </summary>
    internal class OperandValueEditor : UITypeEditor
    {
        private readonly IType type;
        private readonly int projectHandle = -1;
        private readonly Guid objectGuid = Guid.Empty;
        
        /// <summary>
        /// オペランド値エディタのインスタンスを生成
        /// </summary>
        /// <param name="projectHandle">プロジェクトハンドル</param>
        /// <param name="type">3S型</param>
        /// <param name="objectGuid">オブジェクトのGuid</param>
        public OperandValueEditor(int projectHandle, IType type, Guid objectGuid)
        {
            this.projectHandle = projectHandle;
            this.type = type;
            this.objectGuid = objectGuid;
        }

        /// <summary>
        /// Modal gives the property an ellipsis button, and clicking it runs EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// The incoming value is returned unchanged whenever no dialog can be shown or the user
        /// makes no choice.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = null;
            if (provider != null)
            {
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            // Without a provider, or when the provider lacks the editor service, no dialog is
            // opened.
            if (editorService == null)
            {
                return value;
            }

            // 入力アシスタントの変数カテゴリを作成して編集対象の型でフィルタリングを行います
            IVariablesInputAssistantCategory category = ComponentManager.Singleton.CreateInstance<IVariablesInputAssistantCategory>(GMProgrammerGuidDefine.GUIDVARIABLESINPUTASSISTANTCATEGORY);
            ((IInputAssistantCategory2)category).SetFlag(CategoryFlags.SupportLocalStatic, false);
            // The filter is bound to this editor instance, so the list is narrowed by the type
            // passed to its constructor.
            category.CallbackVariable = new AcceptVariableEventHandler(FilterConditionVariables);
            IInputAssistantCategory[] categories = new IInputAssistantCategory[] { category };
            IInputAssistantService dlg = ComponentManager.Singleton.CreateInstance<IInputAssistantService>(GMProgrammerGuidDefine.GUIDINPUTASSISTANTSERVICE);
            // Only the one variables category is offered, and every formatter argument is null.
            // The project handle and object Guid scope the dialog to the object being edited, and
            // the main frame form owns it.
            string inputName = dlg.Invoke(categories, (IInputAssistantArgumentsFormatter)null, (IInputAssistantArgumentsFormatter)null, (IInputAssistantArgumentsFormatter)null, (IInputAssistantArgumentsFormatter)null, (IInputAssistantArgumentsFormatter)null, projectHandle, objectGuid, (IWin32Window)SystemInstances.FrameForm);

            // A null result is taken as no selection and keeps the old value. Any non-null name,
            // even an empty one, replaces it.
            if (inputName != null)
            {
                return inputName;
            }
            return value;
        }
        // 変数フィルタ
        internal bool FilterConditionVariables(IPreCompileContext pcc, ISignature signature, IVariable variable, ISignature signTopLevel, ISignature signCurrent)
        {
            // Entries without a variable are never offered.
            if (variable == null)
                return false;

            // Only the type's Class is compared, not the full type. Any variable of the same class
            // is accepted; for example, two variables whose types share a class both pass even if
            // the types themselves differ.
            if (variable.Type.Class != type.Class)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// The operands of the chosen block as the properties the operand grid shows, one
    /// OperandPropertyDescriptor per operand.
    /// </summary>
    internal class OperandPropertyGrid : ICustomTypeDescriptor
    {
        /// <summary>
        /// The order in which items are added is the order of the descriptors handed to the grid.
        /// </summary>
        private readonly List<OperandProperty> operands = new List<OperandProperty>();
        private readonly int projectHandle = -1;
        private readonly Guid objectGuid = Guid.Empty;

        public OperandPropertyGrid(int projectHandle, Guid objectGuid)
        {
            this.projectHandle = projectHandle;
            this.objectGuid = objectGuid;
        }

        public void Add(OperandProperty property)
        {
            operands.Add(property);
        }

        /// <summary>
        /// The attributes filter is ignored. Fresh descriptors are built on every call, but they
        /// wrap the same OperandProperty objects, so edited values survive repeated calls.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            var descriptors = new List<PropertyDescriptor>();
            for (int i = 0; i < operands.Count; i++)
            {
                OperandProperty property = operands[i];
                // The local copy is needed because a list indexer cannot be passed as a ref
                // argument.
                descriptors.Add(new OperandPropertyDescriptor(ref property, null) { ProjectHandle = projectHandle, ObjectGuid = objectGuid });
            }
            return new PropertyDescriptorCollection(descriptors.ToArray());
        }

        public PropertyDescriptorCollection GetProperties() => GetProperties(null);

        public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);

        public string GetClassName() => TypeDescriptor.GetClassName(this, true);

        public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);

        public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);

        public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);

        /// <summary>
        /// No property is preselected.
        /// </summary>
        public PropertyDescriptor GetDefaultProperty() => null;

        public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);

        public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);

        public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);

        /// <summary>
        /// Every descriptor reports this grid object as its owner.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) => this;
    }

    internal class NWLSearchItem
    {
        public NWLSearchItem()
        {
        }

        /// <summary>
        /// Name is compared with each box's instance operand expression. It must be set before
        /// Visit is called.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Both lists start empty and are never cleared here, so matches from several Visit calls,
        /// or several matching boxes, all accumulate in them. They must not be null when a matching
        /// box is visited.
        /// </summary>
        public List<IOperand> InputList { get => inputList; set => inputList = value; }
        public List<IOperand> OutputList { get => outputList; set => outputList = value; }

        /// <summary>
        /// This is the entry point, and it visits each network of the implementation in list order.
        /// </summary>
        public void Visit(INWLImplementationObject impl)
        {
            if (impl == null)
            {
                return;
            }
            foreach (INetwork inw in impl.NetworkList)
            {
                Visit(inw);
            }
        }
        public void Visit(INetwork inw)
        {
            if (inw == null)
            {
                return;
            }

            // Only network items whose tree is a box are searched. Other item kinds are skipped.
            for (int i = 0; i < inw.NetworkItemCount; i++)
            {
                IBoxTree ibnl = inw.GetTree(i);
                if (ibnl != null && typeof(IBoxTreeBox).IsAssignableFrom(ibnl.GetType()))
                {
                    Visit((IBoxTreeBox)ibnl);
                }
            }
        }
        public void Visit(IBoxTreeBox ibtb)
        {
            if (ibtb == null)
            {
                return;
            }
            // The match is an exact string equality on the operand expression.
            if(ibtb.Instance.OperandExpr == Name)
            {
                // For a matching box, inputs that are plain operands are added in order and other
                // input kinds are skipped. All outputs are then added in order. Boxes nested
                // inside a matching box are not searched.
                for (int i = 0; i < ibtb.InputItemList.Count(); i++)
                {
                    IBoxTree ibnl = ibtb.InputItemList[i];
                    if (ibnl != null && ibnl.IsOperand())
                    {
                        InputList.Add(((IBoxTreeOperand)ibnl).Operand);
                    }
                }
                for (int i = 0; i < ibtb.Outputs.List.Count(); i++)
                {
                    OutputList.Add(ibtb.Outputs.List[i]);
                }
            }
            else
            {
                // A non-matching box is searched only through its inputs, recursing into nested
                // boxes. Its outputs are not followed.
                for (int i = 0; i < ibtb.InputItemList.Count(); i++)
                {
                    IBoxTree ibnl = ibtb.InputItemList[i];
                    if (ibnl != null 
                        && typeof(IBoxTreeBox).IsAssignableFrom(ibnl.GetType()))
                    {
                        Visit((IBoxTreeBox)ibnl);
                    }
                }
            }
        }

        /// <summary>
        /// These fields back InputList and OutputList.
        /// </summary>
        private List<IOperand> inputList = new List<IOperand>();
        private List<IOperand> outputList = new List<IOperand>();
    }
}
