/*
 * Builds a generated language model for one application and a factory that offers a commissioning
 * editor. The model holds one global variable list with a commissioning function block instance
 * for each given device that reads as IDeviceObject2, plus two functions per bus task. One
 * function calls each instance's AfterReadInputs method and the other calls its Initialize method.
 * Devices are grouped by the bus task their device object reports through a "GetBusTask" extension
 * function. PutLanguageModel registers the provider, and RemoveLanguageModel removes it by the
 * same name-based object GUID derived from the application GUID.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMProgrammer.GMRTEX.Commissioning
{
	public static class Commissioning
	{
		/// <summary>
		/// Serves as the name seed for every derived GUID and as the suffix of the global variable
		/// list name.
		/// </summary>
		private static readonly string SIGNATURENAME = "1F173BD5_7CA5_4C77_8AA7_44CC81C4FEC4";

		/// <summary>
		/// Also used as the qualifying prefix in the generated calls, which matches the
		/// qualified_only attribute placed on this list.
		/// </summary>
		private static readonly string GVLNAME = "_Comm_GVL_" + SIGNATURENAME;

		private class LanguageModelProvider : ILanguageModelProvider, IStructuredLanguageModelProvider
		{
			private static readonly string FUNAFTERREADINPUTSNAME = "_Comm_AfterReadInputs_";

			private static readonly string FUNINITIALIZENAME = "_Comm_Initialize_";

			private static readonly string ATTRQUALIFIEDONLY = "qualified_only";

			private static readonly string ATTRLINKALWAYS = "linkalways";

			private static readonly string ATTRCALLAFTERGLOBALINITSLOT = "call_after_global_init_slot";

			private static readonly string AFTERGLOBALINITSLOT = "1001";

			private static readonly int TASKSLOTAFTERREADINPUTS = 200;

			private int hProject;

			private Guid gdApp;

			private Guid gdDev;

			private Guid gdId;

			private CommissioningObjects commObjects;

			/// <summary>
			/// The devices are read and grouped here, at construction, not when the model is
			/// requested. gdId uses the same derivation as RemoveLanguageModel, so removal
			/// addresses this model.
			/// </summary>
			public LanguageModelProvider(Guid gdApp, Guid gdDev, IEnumerable<Guid> softMotionDevices, int hProject)
			{
				this.hProject = hProject;
				this.gdApp = gdApp;
				this.gdDev = gdDev;
				gdId = GetObjectGuid(gdApp);
				commObjects = new CommissioningObjects(softMotionDevices, GVLNAME, hProject);
			}

			public string GetLanguageModel()
			{
				// Only the structured path through GetStructuredLanguageModel produces a model.
				throw new NotSupportedException();
			}

			public ILanguageModel GetStructuredLanguageModel(ILanguageModelBuilder lmbuilder)
			{
				// The helper methods need the extended builder interface for POU, list and
				// sequence creation.
				ILanguageModelBuilder5 lmbuilder5 = lmbuilder as ILanguageModelBuilder5;
				ILanguageModel languageModel = lmbuilder.CreateLanguageModel(gdApp, gdDev, gdId, string.Empty);
				// Without any commissioning objects, the model is returned empty, with no list and
				// no functions.
				if (commObjects.All.Any())
				{
					languageModel.AddGlobalVariableList(CreateCommGVL(lmbuilder5));
					{
						// Each bus task gets its own pair of functions, containing only the
						// objects grouped under that task.
						foreach (Guid task in commObjects.Tasks)
						{
							languageModel.AddPou(CreateAfterReadInputsFun(lmbuilder5, task, commObjects[task]));
							languageModel.AddPou(CreateInitializeFun(lmbuilder5, task, commObjects[task]));
						}
						return languageModel;
					}
				}
				return languageModel;
			}

			/// <summary>
			/// Appends a GUID derived from the task, with hyphens changed to underscores so the
			/// result is a valid identifier. The same task always yields the same name, for example
			/// "_Comm_Initialize_" followed by that GUID text.
			/// </summary>
			private static string UniqueFunName(string baseName, Guid task)
			{
				return baseName + GuidHelper.CreateNameBasedGuid(Constants.PLUGINGUID, task, SIGNATURENAME).ToString().Replace('-', '_');
			}

			private ILMGlobVarlist CreateCommGVL(ILanguageModelBuilder5 lmbuilder5)
			{
				// The list GUID is derived from the object GUID and the list name, so it stays
				// stable across regenerations.
				Guid guid = GuidHelper.CreateNameBasedGuid(Constants.PLUGINGUID, gdId, GVLNAME);
				ILMGlobVarlist iLMGlobVarlist = lmbuilder5.CreateGlobVarlist(GVLNAME, guid);
				ISequenceStatement2 sequenceStatement = lmbuilder5.CreateSequenceStatementEx(null, commObjects.All.Select((CommissioningObject commObject) => commObject.GetDeclaration(lmbuilder5)));
				IVariableDeclarationListStatement iVariableDeclarationListStatement = lmbuilder5.CreateVariableDeclarationListStatement(null, VarFlag.VAR, sequenceStatement);
				ISequenceStatement2 sequenceStatement2 = lmbuilder5.CreateSequenceStatement(null);
				sequenceStatement2.AddStatement(lmbuilder5.CreatePragmaAttributeStatement(null, ATTRQUALIFIEDONLY, null));
				sequenceStatement2.AddStatement(iVariableDeclarationListStatement);
				iLMGlobVarlist.Interface = sequenceStatement2;
				return iLMGlobVarlist;
			}

			private ILMPOU CreateAfterReadInputsFun(ILanguageModelBuilder5 lmbuilder5, Guid task, IEnumerable<CommissioningObject> commObjects)
			{
				string text = UniqueFunName(FUNAFTERREADINPUTSNAME, task);
				Guid task2 = GuidHelper.CreateNameBasedGuid(Constants.PLUGINGUID, gdId, text);
				ILMPOU iLMPOU = lmbuilder5.CreatePou(text, task2);
				// Binds the function to its bus task at slot 200, so it runs in that task's cycle.
				iLMPOU.Slot = TASKSLOTAFTERREADINPUTS;
				iLMPOU.TaskReference = task;
				// Declares a BOOL function with no parameters. Its body consists only of calls.
				List<IStatement> list = new List<IStatement>
				{
					lmbuilder5.CreatePOUDeclarationStatement(null, Operator.FUNC, text, lmbuilder5.CreateSimpleType(TypeClass.Bool), new List<IVariableDeclarationListStatement>(), null, null, default(SignatureFlag))
				};
				iLMPOU.Interface = lmbuilder5.CreateSequenceStatement(null, list);
				// The calls follow the order of the objects collected for this task.
				iLMPOU.Body = lmbuilder5.CreateSequenceStatementEx(null, commObjects.Select((CommissioningObject commObject) => commObject.CreateAfterReadInputsCall(lmbuilder5)));
				return iLMPOU;
			}

			private ILMPOU CreateInitializeFun(ILanguageModelBuilder5 lmbuilder5, Guid task, IEnumerable<CommissioningObject> commObjects)
			{
				string text = UniqueFunName(FUNINITIALIZENAME, task);
				Guid task2 = GuidHelper.CreateNameBasedGuid(Constants.PLUGINGUID, gdId, text);
				ILMPOU iLMPOU = lmbuilder5.CreatePou(text, task2);
				// No task reference is set here. Instead, linkalways and
				// call_after_global_init_slot with slot "1001" attach the function to global
				// initialisation.
				List<IStatement> list = new List<IStatement>
				{
					lmbuilder5.CreatePragmaAttributeStatement(null, ATTRLINKALWAYS, null),
					lmbuilder5.CreatePragmaAttributeStatement(null, ATTRCALLAFTERGLOBALINITSLOT, AFTERGLOBALINITSLOT),
					lmbuilder5.CreatePOUDeclarationStatement(null, Operator.FUNC, text, lmbuilder5.CreateSimpleType(TypeClass.Bool), new List<IVariableDeclarationListStatement>(), null, null, default(SignatureFlag))
				};
				iLMPOU.Interface = lmbuilder5.CreateSequenceStatement(null, list);
				iLMPOU.Body = lmbuilder5.CreateSequenceStatementEx(null, commObjects.Select((CommissioningObject commObject) => commObject.CreateInitializeCall(lmbuilder5)));
				return iLMPOU;
			}

			private class CommissioningObjects
			{
				/// <summary>
				/// Keys are bus task GUIDs, and values are the objects of the devices that report
				/// that task.
				/// </summary>
				private Dictionary<Guid, ICollection<CommissioningObject>> commObjects = new Dictionary<Guid, ICollection<CommissioningObject>>();

				/// <summary>
				/// Flattens all groups in dictionary enumeration order. It is used for the variable
				/// declarations and for the emptiness check.
				/// </summary>
				public IEnumerable<CommissioningObject> All => commObjects.Values.SelectMany((ICollection<CommissioningObject> val) => val);

				public IEnumerable<Guid> Tasks => commObjects.Keys;

				/// <summary>
				/// Throws KeyNotFoundException for an unknown task. Callers pass only keys taken
				/// from Tasks.
				/// </summary>
				public IEnumerable<CommissioningObject> this[Guid task] => commObjects[task];

				public CommissioningObjects(IEnumerable<Guid> devices, string ns, int hProject)
				{
					foreach (Guid device in devices)
					{
						// Devices that cannot be read, or are not IDeviceObject2, are skipped
						// without an entry.
						if (SystemInstances.ObjectMgr.GetObjectToRead(hProject, device)?.Object is IDeviceObject2 dev)
						{
							// Devices whose bus task cannot be queried share the Guid.Empty group.
							Guid deviceBusTask = GetDeviceBusTask(dev);
							if (commObjects.ContainsKey(deviceBusTask))
							{
								commObjects[deviceBusTask].Add(new CommissioningObject(device, ns, hProject));
								continue;
							}
							List<CommissioningObject> value = new List<CommissioningObject>
							{
								new CommissioningObject(device, ns, hProject)
							};
							commObjects.Add(deviceBusTask, value);
						}
					}
				}

				/// <summary>
				/// Slot devices are unwrapped to their inner device before the query. The call
				/// sends an XML document with an empty "Input" root and parses the returned root
				/// text as a GUID. XmlConvert.ToGuid throws FormatException if that text is not a
				/// GUID.
				/// </summary>
				private static Guid GetDeviceBusTask(IDeviceObject2 dev)
				{
					Guid empty = Guid.Empty;
					IDeviceObject deviceObject = dev;
					if (dev is ISlotDeviceObject)
					{
						deviceObject = ((ISlotDeviceObject)dev).GetDeviceObject();
					}
					IGenericInterfaceExtensionProvider genericInterfaceExtensionProvider = deviceObject as IGenericInterfaceExtensionProvider;
					if (genericInterfaceExtensionProvider != null && genericInterfaceExtensionProvider.IsFunctionAvailable("GetBusTask"))
					{
						XmlDocument xmlDocument = new XmlDocument();
						xmlDocument.AppendChild(xmlDocument.CreateElement("Input"));
						empty = XmlConvert.ToGuid(genericInterfaceExtensionProvider.CallFunction("GetBusTask", xmlDocument).DocumentElement.InnerText);
					}
					return empty;
				}
			}

			private class CommissioningObject
			{
				private static readonly string POUSMCCOMMISSIONING = "SM3_Basic.SMC_Commissioning";

				private static readonly string POUPMCCOMMISSIONING = "PANA_LIB.PMC_Commissioning";

				private static readonly string METHAFTERREADINPUTS = "AfterReadInputs";

				private static readonly string METHINITIALIZE = "Initialize";

				private static readonly string INPUTMODULETYPE = "wModuleType";

				private static readonly string INPUTINSTANCE = "dwInstance";

				private static readonly string INPUTCONNECTOR = "pConnector";

				private static readonly string VARCONNECTOR = "m_pConnector";

				private string ns;

				private string devInstName;

				private string commInstName;

				/// <summary>
				/// Defaults to the SM3_Basic block, and the constructor switches it for devices of
				/// type 1029.
				/// </summary>
				private string pouName = POUSMCCOMMISSIONING;

				public CommissioningObject(Guid gdDev, string ns, int hProject)
				{
					this.ns = ns;
					IMetaObjectStub metaObjectStub = SystemInstances.ObjectMgr.GetMetaObjectStub(hProject, gdDev);
					IMetaObject objectToRead = SystemInstances.ObjectMgr.GetObjectToRead(hProject, gdDev);
					devInstName = metaObjectStub.Name;
					// For example, a device named "Axis1" gets the instance name "Axis1_comm".
					commInstName = InstanceName(devInstName);
					if (objectToRead.Object is IDeviceObject10 deviceObject10 && deviceObject10.DeviceIdentificationNoSimulation.Type == 1029)
					{
						pouName = POUPMCCOMMISSIONING;
					}
				}

				public IStatement GetDeclaration(ILanguageModelBuilder lmbuilder)
				{
					IMessage message;
					// Declares the instance with the function block type chosen in the
					// constructor.
					return lmbuilder.CreateVariableDeclarationStatement(null, commInstName, lmbuilder.CreateComplexType(pouName, out message), null, null);
				}

				public IStatement CreateAfterReadInputsCall(ILanguageModelBuilder lmbuilder)
				{
					// Builds the call ns.commInstName.AfterReadInputs() with no arguments. The one
					// empty list serves as both the input and the output assignments.
					ICompoAccessExpression compoAccessExpression = lmbuilder.CreateCompoAccessExpression(null, lmbuilder.CreateCompoAccessExpression(null, lmbuilder.CreateVariableExpression(null, ns), lmbuilder.CreateVariableExpression(null, commInstName)), lmbuilder.CreateVariableExpression(null, METHAFTERREADINPUTS));
					List<IAssignmentExpression> list = new List<IAssignmentExpression>();
					return lmbuilder.CreateCallStatement(null, compoAccessExpression, null, null, list, list);
				}

				public IStatement CreateInitializeCall(ILanguageModelBuilder lmbuilder)
				{
					ICompoAccessExpression compoAccessExpression = lmbuilder.CreateCompoAccessExpression(null, lmbuilder.CreateCompoAccessExpression(null, lmbuilder.CreateVariableExpression(null, ns), lmbuilder.CreateVariableExpression(null, commInstName)), lmbuilder.CreateVariableExpression(null, METHINITIALIZE));
					// For a device "Axis1", this produces ns.Axis1_comm.Initialize(wModuleType :=
					// 0, dwInstance := 0, pConnector := Axis1.m_pConnector). The connector comes
					// from the device instance itself.
					List<IAssignmentExpression> list = new List<IAssignmentExpression>
					{
						lmbuilder.CreateAssignmentExpression(null, lmbuilder.CreateVariableExpression(null, INPUTMODULETYPE), lmbuilder.CreateLiteralExpression(null, 0L, TypeClass.Word)),
						lmbuilder.CreateAssignmentExpression(null, lmbuilder.CreateVariableExpression(null, INPUTINSTANCE), lmbuilder.CreateLiteralExpression(null, 0L, TypeClass.DWord)),
						lmbuilder.CreateAssignmentExpression(null, lmbuilder.CreateVariableExpression(null, INPUTCONNECTOR), lmbuilder.CreateCompoAccessExpression(null, lmbuilder.CreateVariableExpression(null, devInstName), lmbuilder.CreateVariableExpression(null, VARCONNECTOR)))
					};
					List<IAssignmentExpression> list2 = new List<IAssignmentExpression>();
					return lmbuilder.CreateCallStatement(null, compoAccessExpression, null, null, list, list2);
				}
			}
		}

		public static void PutLanguageModel(Guid gdApp, Guid gdDev, IEnumerable<Guid> softMotionDevices, int hProject)
		{
			// The provider is created and registered in one step, so the device grouping reflects
			// the project state at this call.
			SystemInstances.LanguageModelMgr.PutLanguageModel(new LanguageModelProvider(gdApp, gdDev, softMotionDevices, hProject), false);
		}

		public static void RemoveLanguageModel(int hProject, Guid gdApp)
		{
			// Uses the same GUID derivation as the provider's gdId, so it removes the model that
			// PutLanguageModel registered for this application.
			SystemInstances.LanguageModelMgr.RemoveLanguageModelOfObject(hProject, GetObjectGuid(gdApp));
		}

		/// <summary>
		/// For device "Axis1", this returns "_Comm_GVL_" plus the signature, then ".Axis1_comm".
		/// That is the qualified path of its generated instance.
		/// </summary>
		public static string InstancePath(string deviceName)
		{
			return GVLNAME + "." + InstanceName(deviceName);
		}

		private static string InstanceName(string deviceName)
		{
			return deviceName + "_comm";
		}

		private static Guid GetObjectGuid(Guid gdApp)
		{
			// Name-based, so equal application GUIDs always give the same object GUID.
			return GuidHelper.CreateNameBasedGuid(Constants.PLUGINGUID, gdApp, SIGNATURENAME);
		}
	}

	/// <summary>
	/// Offers a commissioning editor for connectors whose module type and device identification
	/// match fixed values. Both Create and GetMatch depend on the same matching test.
	/// </summary>
	[TypeGuid("{DA9120AA-0ED9-4783-B3EC-A2EECD65CA62}")]
	public class CommissioningEditorFactory : _3S.ElreVia.DeviceEditor.IConnectorEditorFactory
	{
		/// <summary>
		/// Creates a commissioning editor for the specified device and connector.
		/// </summary>
		public _3S.ElreVia.DeviceEditor.IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, _3S.ElreVia.DeviceEditor.HideParameterDelegate paramFilter)
		{
			// Returns null for a non-matching device, so no editor is produced.
			if (IsMatchDevice(deviceObject, connector))
			{
				return new CommissioningEditor();
			}

			return null;
		}

		/// <summary>
		/// Get the matching value for the specified device and connector.
		/// </summary>
		public int GetMatch(IDeviceObject deviceObject, IConnector connector)
		{
			if (IsMatchDevice(deviceObject, connector))
			{
				// A matching device gets match value 200, and any other device gets -1.
				return 200;
			}

			return -1;
		}

		/// <summary>
		/// Requires connector module type 1029 together with device type 1029 and one of two exact
		/// identification ids. Every other case returns false.
		/// </summary>
		private bool IsMatchDevice(IDeviceObject deviceObject, IConnector connector)
		{
			if (connector.ModuleType == 1029)
			{
				if (deviceObject.DeviceIdentification.Type == 1029 && deviceObject.DeviceIdentification.Id == "16A9 5020")
				{
					return true;
				}
				if (deviceObject.DeviceIdentification.Type == 1029 && deviceObject.DeviceIdentification.Id == "16A9 5021")
				{
					return true;
				}
			}
			return false;
		}
	}
}
