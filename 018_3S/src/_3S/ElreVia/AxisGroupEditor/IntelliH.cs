/*
 * Builds the input helpers for the axis group editor: a single-line IEC text editor whose
 * completion entries come from an IntelliSenseCB over the given categories, input assistant
 * categories for axis references and for task names, and a call that opens the input assistant
 * dialog. The axis reference category filters candidate variables through AxisRefCallback. The
 * task category turns the task objects found below the application's task configurations into a
 * fixed list of names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.IECTextEditor;
using _3S.ElreVia.Utilities;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.AxisGroupObject;

namespace _3S.ElreVia.AxisGroupEditor
{
	internal static class IntelliH
	{
		/// <summary>
		/// The editor takes the panel's font and colors and fills the panel. The panel is then set
		/// to white with one pixel of top padding, so a white strip shows above the editor.
		/// </summary>
		static public ISingleLineIECTextEditor8 CreateIECEditor(int nProj, Panel panel, EventHandler textChanged, IInputAssistantCategory[] intelliSenseCategories, bool bDisableDragAndDrop)
		{
			ISingleLineIECTextEditor8 te = APEnvironment.CreateSingleLineIECTextEditor();
			te.ConsiderIntelliSenseOptions = true;
			te.AcceptsEnter = false;
			te.AcceptsTab = false;
			te.AcceptsEscape = false; // because the EditorForm handles escape rather than the text editor
			te.InputAssistantCategories = intelliSenseCategories;
			te.Font = panel.Font;
			te.BackColor = panel.BackColor;
			te.ForeColor = panel.ForeColor;
			te.Text = "";
			// The callback object holds the project handle and the categories, and every
			// completion request from the editor goes through its Callback.
			IntelliSenseCB cb = new IntelliSenseCB(nProj, intelliSenseCategories);
			te.SetIntelliSenseItemsCallback(cb.Callback);
			te.Control.Dock = DockStyle.Fill;
			te.TextChanged += textChanged;

			// The colors were copied to the editor first, so the editor keeps the panel's original
			// background while the panel itself turns white.
			panel.BackColor = Color.White;
			panel.DockPadding.Top = 1;
			panel.Controls.Add(te.Control);

			// Nested controls can accept drops on their own, so AllowDrop is cleared on the editor
			// control and on each control it contains.
			if (bDisableDragAndDrop)
			{
				foreach (Control cSub in EnumSubControls(te.Control))
				{
					cSub.AllowDrop = false;
				}
			}

			return te;
		}

		/// <summary>
		/// Set a text in an intellisense edit control that is readonly.
		/// </summary>
		static public void SetText(ISingleLineIECTextEditor2 te, string text)
		{
			// The previous ReadOnly value is restored in finally, even if setting the text throws.
			bool bRO = te.ReadOnly;
			try
			{
				te.ReadOnly = false;
				te.Text = text;
			}
			finally
			{
				te.ReadOnly = bRO;
			}
		}

		/// <summary>
		/// Enumerate a control and all the controls it transitively contains
		/// </summary>
		static private IEnumerable<Control> EnumSubControls(Control c)
		{
			// Breadth-first and lazy: each control is yielded before its children are queued, so a
			// parent always comes before its children.
			List<Control> queue = new List<Control>();
			queue.Add(c);
			while (queue.Count > 0)
			{
				Control cur = queue[0];
				queue.RemoveAt(0);
				yield return cur;
				queue.AddRange(cur.Controls.Cast<Control>());
			}
		}

		/// <summary>
		/// Only the categories, project and application are passed; the other arguments are null.
		/// The result is whatever string the service returns.
		/// </summary>
		static public string InvokeInputAssistant(int nProj, Guid gdApp, IInputAssistantCategory[] categories, IWin32Window owner)
		{
			IInputAssistantService iInputAssistantService = APEnvironment.CreateInputAssistantService();
			return iInputAssistantService.Invoke(categories, null, null, null, null, null, nProj, gdApp, owner);
		}

		/// <summary>
		/// Only user-defined types are offered, with no documentation box and no structured view.
		/// Each candidate variable is checked by AxisRefCallback.
		/// </summary>
		static public IVariablesInputAssistantCategory CreateAxisRefInputCategory(string stCategoryName)
		{
			IVariablesInputAssistantCategory categoryAxisRef = APEnvironment.CreateVariablesInputAssistantCategory();

			categoryAxisRef.Name = stCategoryName;
			categoryAxisRef.SetFlag(CategoryFlags.ShowDocumentationBox, false);
			categoryAxisRef.CallbackVariable = AxisRefCallback;
			categoryAxisRef.typeClasses = new TypeClass[] { TypeClass.Userdef };
			categoryAxisRef.SetFlag(CategoryFlags.EnableStructuredView, false);

			return categoryAxisRef;
		}

		static private bool AxisRefCallback(IPreCompileContext pcc, ISignature signature, IVariable variable, ISignature signTopLevel, ISignature signCurrent)
		{
			// The type name is resolved against the signature's object. A variable is accepted
			// only if exactly one identifier matches and that identifier is a function block
			// declaration; in every other case it returns false.
			ISignature varSign = null;
			if (variable.Type.Class == TypeClass.Userdef)
			{
				IIdentifierInfo[] identInfos = ((IPreCompileContext12)pcc).GetIdentifierInfoFast(signature.ObjectGuid, variable.Type.ToString());
				if (identInfos.Length == 1 && identInfos[0].Signature != null && identInfos[0].Signature.POUType == Operator.FBDecl)
				{
					varSign = identInfos[0].Signature;
				}
			}

			if (varSign == null)
			{
				return false;
			}

			// The function block must extend AXIS_REF_SM3 from SM3_Basic under either of the two
			// vendor names.
			IKinematicFBUtils2 kinematicFBUtils2 = APEnvironment.CreateKinematicFBUtils();
			return kinematicFBUtils2.ExtendsFB((ISignature2)varSign, "SM3_Basic", kinematicFBUtils2.VendorCDS, "AXIS_REF_SM3") ||
				kinematicFBUtils2.ExtendsFB((ISignature2)varSign, "SM3_Basic", kinematicFBUtils2.Vendor3S, "AXIS_REF_SM3");
		}

		/// <summary>
		/// The task names are read once, when the category is created, because StringsCategory
		/// copies them into its own list.
		/// </summary>
		static public IInputAssistantCategory CreateTasksCategory(int nProj, Guid gdApp, string stCategoryName)
		{
			return new StringsCategory(GetAppTasks(nProj, gdApp)
				.Select(mos => mos.Name), stCategoryName);
		}

		/// <summary>
		/// For each task configuration object in the application's tree, its children are filtered
		/// to task objects, and the results are joined into one lazy sequence.
		/// </summary>
		static private IEnumerable<IMetaObjectStub> GetAppTasks(int nProj, Guid gdApp)
		{
			return Fun.Join<IMetaObjectStub>(
				Fun.Map<IMetaObjectStub, IEnumerable<IMetaObjectStub>>(
					mosTCO => Fun.Filter<IMetaObjectStub>(OH.HasObjType<ITaskObject>, OH.EnumChildren(mosTCO)),
					OH.EnumTreeTS<ITaskConfigObject>(OH.GetStub(nProj, gdApp))));
		}
	}
}
