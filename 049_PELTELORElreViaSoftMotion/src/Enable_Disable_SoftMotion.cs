/*
 * Turns SoftMotion on and off for a top-level PLC device through undoable steps, and offers
 * enabling as a command. Enabling adds an implicit axis-pool connector through the device's
 * generic function interface, adds a General Axis Pool child device made by the device object
 * factory, and moves the SoftMotion status from Possible to Enabled. Disabling removes that pool
 * device and replays the connector and status steps in inverted form. Each step is registered with
 * the project's undo manager and then applied by calling its Redo, all inside one compound action
 * so that a single undo reverts them together. The helper class also finds selected, root and
 * axis-pool objects, builds connector XML, and saves or restores an axis pool subtree to a binary
 * file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.OnlineHelp;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.SoftMotion
{
	/// <summary>
	/// Stateless helpers shared by the enable and disable paths, the undo actions and the command;
	/// every method works from the objects or handles passed in or from the current selection.
	/// </summary>
	internal static class CH
	{
		#region IElrevia

		/// <summary>
		/// Function names passed to IGenericInterfaceExtensionProvider.CallFunction; the device
		/// must report them as available for the call to take effect.
		/// </summary>
		private const string ADD_CONNECTOR = "AddConnector";
		private const string REMOVE_CONNECTOR = "RemoveConnector";

		/// <summary>
		/// Compared with the active navigator's StructuredViewGuid to tell whether the device tree
		/// is the view in focus.
		/// </summary>
		private static readonly Guid GUID_DEVICE_TREE = new Guid("{D9B2B2CC-EA99-4c3b-AA42-1E5C49E65B84}");
		public static readonly Guid GUID_DEVICECMDCATEGORY = new Guid("61ACA6D6-F298-47be-972E-99601E7E9410");
		public static readonly int CONNECTORSTARTID = 1000;

		public static bool IsDeviceTreeActiveView()
		{
			INavigatorControl treeview = APEnvironment.Engine.Frame?.ActiveView as INavigatorControl;
			return treeview != null && treeview.StructuredViewGuid == GUID_DEVICE_TREE;
		}

		public static IDeviceObject GetRootOfSelectedObject()
		{
			return GetRootDevice(GetSelectedMetaObjectStub());
		}

		/// <summary>
		/// Follows ParentObjectGuid upward until it reaches an object with no parent. It resolves
		/// that top object only if its type is a device; otherwise, or when the stub is null, it
		/// returns null.
		/// </summary>
		public static IDeviceObject GetRootDevice(IMetaObjectStub mos)
		{
			while (mos != null && mos.ParentObjectGuid != Guid.Empty)
				mos = OH.GetStub(mos.ProjectHandle, mos.ParentObjectGuid);

			if (mos != null && typeof(IDeviceObject).IsAssignableFrom(mos.ObjectType))
				return OH.Resolve<IDeviceObject>(mos);

			return null;
		}

		public static bool SmStatusIsPossible(IDeviceObject5 devPlc)
		{
			return SoftMotionPLCSettings.GetStatus(devPlc) == ESoftMotionPLCStatus.Possible;
		}

		/// <summary>
		/// Returns the one root device above the given object when there is one. If there is none,
		/// it falls back to every root object of the project, resolved as devices.
		/// </summary>
		public static IEnumerable<IDeviceObject5> GetRootDevices(IMetaObjectStub mos)
		{
			IDeviceObject5 dev = (IDeviceObject5)GetRootDevice(mos);
			if (dev != null)
				return new List<IDeviceObject5>(1) { dev };
			return OH.EnumRoots<IDeviceObject5>(mos.ProjectHandle).Select(OH.Resolve<IDeviceObject5>);
		}

		/// <summary>
		/// Looks up objects by the given name and takes the first match. It returns null when
		/// nothing matches or when the match is not a device.
		/// </summary>
		internal static IDeviceObject FindRootDeviceByName(int nProj, string stDeviceName)
		{
			Guid[] gdObjects = APEnvironment.ObjectMgr.GetAllObjects(nProj, new string[] { stDeviceName });
			IMetaObjectStub mo = OH.EnumFromGuids(nProj, gdObjects).FirstOrDefault();
			if (mo == null || !OH.HasType<IDeviceObject>(mo))
				return null;
			return OH.Resolve<IDeviceObject>(mo);
		}

		public static IDeviceObject GetSelectedDevice()
		{
			IMetaObjectStub mos = GetSelectedMetaObjectStub();
			if (mos != null && typeof(IDeviceObject).IsAssignableFrom(mos.ObjectType))
				return (IDeviceObject)APEnvironment.ObjectMgr.GetObjectToRead(mos.ProjectHandle, mos.ObjectGuid).Object;
			return null;
		}

		/// <summary>
		/// Requires exactly one selected tree node; with none or several it returns null. From that
		/// node it climbs past folder nodes until it reaches a non-folder or the top, so a selected
		/// folder maps to its nearest enclosing object.
		/// </summary>
		private static IMetaObjectStub GetSelectedMetaObjectStub()
		{
			IProject primaryProject = APEnvironment.Engine.Projects.PrimaryProject;
			if (primaryProject == null)
				return null;
			ISVNode[] selectedSvNodes = primaryProject.SelectedSVNodes;
			if (selectedSvNodes == null || selectedSvNodes.Length != 1)
				return null;
			ISVNode svNode;
			for (svNode = selectedSvNodes[0]; svNode.IsFolder && svNode.Parent != null; svNode = svNode.Parent)
			{
			}
			return svNode.GetMetaObjectStub();
		}

		/// <summary>
		/// Returns false without touching the project when the device is null, lacks the generic
		/// function interface, or does not offer AddConnector. Otherwise it always returns true,
		/// and the using block closes the compound undo action after the return value is computed.
		/// </summary>
		public static bool EnableSoftMotion(IDeviceObject devPLC)
		{
            IGenericInterfaceExtensionProvider dev = devPLC as IGenericInterfaceExtensionProvider;
			if (devPLC == null || dev == null || !dev.IsFunctionAvailable(ADD_CONNECTOR))
				return false;

			IUndoManager um = APEnvironment.ObjectMgr.GetUndoManager(devPLC.MetaObject.ProjectHandle);
			using (new CompoundUndoAction(um, "Enabling SoftMotion"))
			{
				// Each action is first added to the undo manager and then applied with Redo, so
				// the manager holds exactly what was changed.
				IUndoableAction ua = CreateUAAddConnector(devPLC);
				um.AddAction(ua);
				ua.Redo();

                // metaobject of device
                IMetaObjectStub mosParent = OH.StubFromObject(devPLC);

				// add axis pool device
				IDeviceObject axisPoolDevice = CreateAxisPoolDevice(mosParent);
				APEnvironment.ObjectMgr.AddObject(mosParent.ProjectHandle, mosParent.ObjectGuid, Guid.NewGuid(),
					axisPoolDevice, GeneralAxisPool_Name, -1);

				// Runs last and moves the status from Possible to Enabled once the connector and
				// the pool device are in place.
				var uaml = new UndoActionAddMotionLibs(devPLC);
				um.AddAction(uaml);
                uaml.Redo();

				return true;
			}
		}

		/// <summary>
		/// Reuses the id of an implicit pool connector that already exists, so a repeated enable or
		/// the inverse used by disable targets the same connector. It takes a new id only when no
		/// such connector exists.
		/// </summary>
		private static IUndoableAction CreateUAAddConnector(IDeviceObject devPLC)
        {
			IConnector conImplicit = FindGeneralAxisPoolImplicitConnector(devPLC);
            var connectorId = conImplicit != null ? conImplicit.ConnectorId : GetFreeConnectorId(devPLC);
			string connector = CreateImplicitAxisPoolConnector(connectorId);
            return new UndoActionAddConnector(devPLC, connector, connectorId);
        }

        /// <summary>
        /// Returns one more than the highest existing connector id, which the fold computes
        /// starting from int.MinValue. For example, ids 1, 2 and 5 give 6; with no connectors at
        /// all the result is int.MinValue + 1.
        /// </summary>
        private static int GetFreeConnectorId(IDeviceObject devPLC)
        {
            int maxConId = devPLC.Connectors.Map(con => con.ConnectorId).Foldl(int.MinValue, Math.Max);
            if (maxConId < int.MaxValue)
                return maxConId + 1;
            else
                throw new Exception("More than 2^31 connectors?");
        }


        /// <summary>
        /// Returns false and changes nothing when no General Axis Pool child device is found.
        /// </summary>
        public static bool DisableSoftMotion(IDeviceObject devPLC)
		{
            IDeviceObject agpImpl = FindGeneralAxisPoolDevice(devPLC);
            if (agpImpl == null)
                return false;

			IUndoManager um = APEnvironment.ObjectMgr.GetUndoManager(devPLC.MetaObject.ProjectHandle);
			using (new CompoundUndoAction(um, "Disabling SoftMotion"))
			{
                // Removes the pool device first; the connector and status changes that follow are
                // recorded as inverted add actions, so undoing them adds the connector back and
                // restores the Enabled status.
                OH.RemoveWithoutParentChecks(agpImpl);

				var uai = new UndoActionInverse(CreateUAAddConnector(devPLC));
				um.AddAction(uai);
                uai.Redo();

                var uaml = new UndoActionInverse(new UndoActionAddMotionLibs(devPLC));
                um.AddAction(uaml);
                uaml.Redo();

				return true;
			}
		}

		/// <summary>
		/// Parses the connector XML and hands the document to the device's AddConnector function.
		/// Malformed XML makes LoadXml throw before the device is called.
		/// </summary>
		public static void AddConnector(IGenericInterfaceExtensionProvider giep, string stConnector)
		{
			XmlDocument xmlIn = new XmlDocument();
			xmlIn.LoadXml(stConnector);
			giep.CallFunction(ADD_CONNECTOR, xmlIn);
		}

		/// <summary>
		/// Sends the id as the text of input/value, for example
		/// &lt;input&gt;&lt;value&gt;1000&lt;/value&gt;&lt;/input&gt;. It does nothing when the
		/// device does not offer RemoveConnector.
		/// </summary>
		public static void RemoveConnector(IGenericInterfaceExtensionProvider giep, int connectorId)
		{
			if (giep.IsFunctionAvailable(REMOVE_CONNECTOR))
			{
				XmlDocument xmlIn = new XmlDocument();
				xmlIn.AppendChild(xmlIn.CreateElement("input"));
				xmlIn.DocumentElement.AppendChild(xmlIn.CreateElement("value"));
				xmlIn.DocumentElement["value"].InnerText = connectorId.ToString();

				giep.CallFunction(REMOVE_CONNECTOR, xmlIn);
			}
		}

		/// <summary>
		/// Matches on both module type 1278 and the implicit interface name; a connector that
		/// matches only one of them is not returned.
		/// </summary>
		public static IConnector FindGeneralAxisPoolImplicitConnector(IDeviceObject devPLC)
		{
			foreach (IConnector connector in devPLC.Connectors)
			{
                if (connector.ModuleType == GeneralAxisPoolImplicit_ModuleType && connector.Interface == GeneralAxisPoolImplicit_Interface)
					return connector;
			}
			return null;
		}

		/// <summary>
		/// Uses the same reuse-or-new id rule as the implicit connector. The recorded action skips
		/// the add when a connector with that id already exists.
		/// </summary>
		internal static void AddExplicitAxisPoolConnector(IDeviceObject5 devPLC, IUndoManager um)
		{
			IConnector conExplicit = FindGeneralAxisPoolExplicitConnector(devPLC);
			int connectorId = conExplicit != null ? conExplicit.ConnectorId : GetFreeConnectorId(devPLC);
			IUndoableAction ua = new UndoActionAddConnector(devPLC, CreateExplicitAxisPoolConnector(connectorId), connectorId);
			um.AddAction(ua);
			ua.Redo();
		}

		/// <summary>
		/// Searches the device's child objects for explicit connector objects, whereas
		/// FindGeneralAxisPoolExplicitConnector searches the device's own Connectors list.
		/// </summary>
		internal static IObject FindExplicitAxisPoolObject(IDeviceObject5 devPLC)
        {
            return OH.EnumChildren(OH.StubFromObject(devPLC))
                .Filter(OH.HasType<IExplicitConnector>)
                .Map(OH.Resolve<IExplicitConnector>)
                .Filter(c => ((IConnector)c).ModuleType == GeneralAxisPool_ModuleType && ((IConnector)c).Interface == GeneralAxisPool_Interface)
                .FirstOrDefault();
        }

		public static IConnector FindGeneralAxisPoolExplicitConnector(IDeviceObject dev)
		{
			foreach (IConnector connector in dev.Connectors)
			{
				if (connector.ModuleType == GeneralAxisPool_ModuleType && connector.Interface == GeneralAxisPool_Interface)
					return connector;
			}
			return null;
		}

		public static IConnector FindConnectorById(IDeviceObject dev, int id)
		{
			foreach (IConnector connector in dev.Connectors)
			{
				if (connector.ConnectorId == id) 
					return connector;
			}
			return null;
		}


        /// <summary>
        /// Matches child devices by device type 1249 and id "0000 0001"; the version is not
        /// compared.
        /// </summary>
        public static IDeviceObject FindGeneralAxisPoolDevice(IDeviceObject devPLC)
		{
            return OH.EnumChildren(OH.StubFromObject(devPLC))
                .Filter(OH.HasType<IDeviceObject>)
                .Map(OH.Resolve<IDeviceObject>)
                .Filter(di => di.DeviceIdentification.Type == GeneralAxisPoolDevice_Type && di.DeviceIdentification.Id == GeneralAxisPoolDevice_Id)
                .FirstOrDefault();
        }

        /// <summary>
        /// Accepts either form of a pool: an explicit connector object with the pool module type
        /// and interface, or a device object with the pool device type and id.
        /// </summary>
        internal static bool IsGeneralAxisPool(IMetaObjectStub mos)
		{
            if (OH.HasType<IExplicitConnector>(mos))
            {
                var conn = OH.Resolve<IExplicitConnector>(mos);
                if (((IConnector)conn).ModuleType == GeneralAxisPool_ModuleType && ((IConnector)conn).Interface == GeneralAxisPool_Interface)
                    return true;
            }
            else if (OH.HasType<IDeviceObject>(mos))
            {
                var dev = OH.Resolve<IDeviceObject>(mos);
                if (dev.DeviceIdentification.Type == GeneralAxisPoolDevice_Type && dev.DeviceIdentification.Id == GeneralAxisPoolDevice_Id)
                    return true;
            }
			return false;
		}

		/// <summary>
		/// Returns the guid of the first child that IsGeneralAxisPool accepts, or Guid.Empty when
		/// no child qualifies.
		/// </summary>
		internal static Guid FindGeneralAxisPoolGuid(IDeviceObject devPLC)
		{
            foreach (IMetaObjectStub mosChild in OH.EnumChildren(OH.StubFromObject(devPLC)))
            {
                if (IsGeneralAxisPool(mosChild))
                    return mosChild.ObjectGuid;
            }
            return Guid.Empty;
        }
		#endregion

		#region

		// constants from moduletype.h
		public const string GeneralAxisPool_Name = "SoftMotion General Axis Pool";
		public const int GeneralAxisPool_ModuleType = 1279;
		public const string GeneralAxisPool_Interface = "Common.SoftMotion.General";

		public const int GeneralAxisPoolImplicit_ModuleType = 1278;
		public const string GeneralAxisPoolImplicit_Interface = "Common.SoftMotion.GeneralImplicit";

        public const int GeneralAxisPoolDevice_Type = 1249;
        public const string GeneralAxisPoolDevice_Id = "0000 0001";
		public const string GeneralAxisPoolDevice_Version = "4.11.0.0";
        #endregion

        #region serialization of general axis pool, used to save and restore general axis pool around disable/enable soft motion

		/// <summary>
		/// Format identifiers that must pair up: the writer used by SaveGeneralAxisPool and the
		/// reader used by RestoreGeneralAxisPool.
		/// </summary>
		private static readonly Guid GUID_BINARYARCHIVEWRITER = new Guid("{09F6E846-4A4C-42b7-A18A-FC6B591081D8}");
		private static readonly Guid GUID_BINARYARCHIVEREADER = new Guid("{FC219EFA-AD09-425e-9F61-DD7D291245D0}");

        /// <summary>
        /// Writes the nodes under the pool's structure node to a new file in binary archive format.
        /// </summary>
        public static void SaveGeneralAxisPool(string fileName, int projectHandle, Guid generalAxisPoolObjectGuid)
        {
            IProjectStructure6 ps6 = (IProjectStructure6)APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
            IPSNode psNode = ps6.FindNode(generalAxisPoolObjectGuid, true);
            // Any failure while writing the file is passed on to the caller.
            using (var strmFile = AuthFile.Create(fileName))
            {
                ps6.CopyToStream(psNode.GetNodes(), strmFile, GUID_BINARYARCHIVEWRITER, true, null);
            }
        }

        /// <summary>
        /// Reads the file into an object stream and pastes it under the node with the given guid.
        /// Read errors are swallowed, so the paste still runs with whatever the stream holds. Paste
        /// conflicts and skipped elements are accepted without any action.
        /// </summary>
        public static void RestoreGeneralAxisPool(string fileName, int projectHandle, Guid generalAxisPoolObjectGuid)
        {
            IProjectStructure6 ps6 = (IProjectStructure6)APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
            IPSObjectStream objstrm = ps6.CreateObjectStream();
            try
            {
                using (var strmFile = AuthFile.OpenRead(fileName))
                    objstrm.Read(strmFile, GUID_BINARYARCHIVEREADER);
            }
            catch { }
            IPSNode2 psNode = (IPSNode2)ps6.FindNode(generalAxisPoolObjectGuid, true);
            psNode.PasteFromStream(objstrm,
                null,  // event handler for pre-paste
                (object sender, PSPasteConflictEventArgs e) => {},  // event handler for conflicts, currently do nothing
                (object sender, PSPasteSkipEventArgs e) => {}   // event handler for skipped elements, currently do nothing
            );
		}

        #endregion

        #region access DeviceObjectFactory

        /// <summary>
        /// Formats the implicit connector XML; for example, id 1000 yields connectorId="1000"
        /// together with moduleType="1278" and explicit="false".
        /// </summary>
        public static string CreateImplicitAxisPoolConnector(int iConnectorId)
        {
            string stConnector = string.Format(
@"<Connector connectorId=""{0}"" explicit=""false"" initialStatusFlag=""241"" interface=""{1}"" moduleType=""{2}"" role=""parent"">
    <InterfaceName name=""local:DrivePoolImplicit"">SoftMotion General Axis Pool_Implicit</InterfaceName>
    <Var max=""1"" />
</Connector>
", iConnectorId, GeneralAxisPoolImplicit_Interface, GeneralAxisPoolImplicit_ModuleType);
            return stConnector;
        }

		/// <summary>
		/// Like the implicit form, but with explicit="true", module type 1279, the pool name as
		/// interface name, and an icon element.
		/// </summary>
		public static string CreateExplicitAxisPoolConnector(int iConnectorId)
		{
			string stConnector = string.Format(
@"<Connector connectorId=""{0}"" explicit=""true"" interface=""{1}"" moduleType=""{2}"" role=""parent"">
    <InterfaceName name=""local: DrivePool"">{3}</InterfaceName>
    <Icon name=""local:DrivePoolIcon"">DrivePool.ico</Icon>
    <Var />
 </Connector>
", iConnectorId, GeneralAxisPool_Interface, GeneralAxisPool_ModuleType, GeneralAxisPool_Name);
			return stConnector;
		}

        public static IDeviceObject CreateAxisPoolDevice(IMetaObjectStub mosParent)
        {
            return (CH.CreateDevice(mosParent, GeneralAxisPoolDevice_Type, GeneralAxisPoolDevice_Id, GeneralAxisPoolDevice_Version));
        }

        /// <summary>
        /// Passes the factory a fixed argument order: type, id and version as strings, then an
        /// empty string, "0", the project handle and the parent guid.
        /// </summary>
        public static IDeviceObject CreateDevice(IMetaObjectStub mosParent, int type, string id, string version)
        {
            IDeviceObjectFactory fac = APEnvironment.CreateDeviceObjectFactory();
            string[] stArgv = new string[] { type.ToString(), id, version, "", "0", mosParent.ProjectHandle.ToString(), mosParent.ObjectGuid.ToString() };
            return (IDeviceObject)fac.Create(stArgv);
        }

        #endregion
    }

	/// <summary>
	/// Begins a compound undo action on construction and ends it in Dispose. When used in a using
	/// block, the compound action ends even on early return or exception.
	/// </summary>
	internal class CompoundUndoAction : IDisposable
	{
		public CompoundUndoAction(IUndoManager um, string stDescription)
		{
			m_um = um;
			m_um.BeginCompoundAction(stDescription);
		}

		public void Dispose()
		{
			m_um.EndCompoundAction();
		}

		private readonly IUndoManager m_um;

	}

	/// <summary>
	/// Stores only the project handle and object guid, not the device object, so Redo and Undo
	/// resolve the device afresh and do nothing if it no longer exists.
	/// </summary>
	internal class UndoActionAddConnector : IUndoableAction
	{
        public UndoActionAddConnector(IDeviceObject dev, string stConnector, int connectorId)
		{
			m_nProj = dev.MetaObject.ProjectHandle;
			m_gdDevice = dev.MetaObject.ObjectGuid;

			m_stConnector = stConnector;
			m_connectorId = connectorId;
		}

		public string Description
		{
			get { return "Add Connector"; }
		}

		/// <summary>
		/// Returning false keeps each action as a separate entry within the compound action.
		/// </summary>
		public bool Merge(IUndoableAction action)
		{
			return false;
		}

        public object Redo()
		{
			if (!OH.Exists(m_nProj, m_gdDevice))
			    return null;
			IDeviceObject devPLC = OH.Resolve<IDeviceObject>(m_nProj, m_gdDevice);
			if (devPLC == null)
				return null;

			// Adds the connector only when no connector with that id is present, so running Redo
			// more than once adds it only one time.
			if (CH.FindConnectorById(devPLC, m_connectorId) == null)
			    CH.AddConnector((IGenericInterfaceExtensionProvider)devPLC, m_stConnector);
			return null;
		}

        public object Undo()
		{
			IDeviceObject devPLC = OH.Resolve<IDeviceObject>(m_nProj, m_gdDevice);
			if (devPLC == null)
				return null;

			// Removal by id depends on the device offering RemoveConnector; otherwise Undo leaves
			// the connector in place.
			CH.RemoveConnector((IGenericInterfaceExtensionProvider)devPLC, m_connectorId);
			return null;
		}

		private readonly int m_nProj;
		private readonly Guid m_gdDevice;
		private readonly string m_stConnector;
		private readonly int m_connectorId;
	}

	/// <summary>
	/// Represents the SoftMotion status change: Redo reports Possible to Enabled and Undo reports
	/// Enabled to Possible, both for the stored device.
	/// </summary>
	internal class UndoActionAddMotionLibs : IUndoableAction
	{
		public UndoActionAddMotionLibs(IDeviceObject dev)
		{
			m_nProj = dev.MetaObject.ProjectHandle;
			m_gdDevice = dev.MetaObject.ObjectGuid;
		}

		public string Description
		{
			get { return "Add Motion Libs"; }
		}

		public bool Merge(IUndoableAction action)
		{
			return false;
		}

		public object Redo()
		{
            if (!OH.Exists(m_nProj, m_gdDevice))
                return null;

            DeviceUpdate.OnSoftMotionStatusChanged(OH.GetStub(m_nProj, m_gdDevice), ESoftMotionPLCStatus.Possible, ESoftMotionPLCStatus.Enabled);

			return null;
		}

		public object Undo()
		{
            if (!OH.Exists(m_nProj, m_gdDevice))
                return null;

            DeviceUpdate.OnSoftMotionStatusChanged(OH.GetStub(m_nProj, m_gdDevice), ESoftMotionPLCStatus.Enabled, ESoftMotionPLCStatus.Possible);

			return null;
		}

		private readonly int m_nProj;
		private Guid m_gdDevice;
		
	}

	/// <summary>
	/// Swaps the direction of the wrapped action: Redo runs its Undo, and Undo runs its Redo. Its
	/// description is prefixed, giving for example "Inverse of Add Connector".
	/// </summary>
	internal class UndoActionInverse : IUndoableAction
	{
		public UndoActionInverse(IUndoableAction action)
		{
			if (action == null)
				throw new ArgumentNullException("action");

			m_action = action;
		}

		public string Description
		{
			get { return "Inverse of " + m_action.Description; }
		}

		public bool Merge(IUndoableAction action)
		{
			return false;
		}

		public object Redo()
		{
			return m_action.Undo();
		}

		public object Undo()
		{
			return m_action.Redo();
		}

		private readonly IUndoableAction m_action;
	}

	#region command to enable soft motion

    /// <summary>
    /// Enables SoftMotion on a root device, either from the UI or as the batch command "softmotion
    /// enable" with a device name as its argument.
    /// </summary>
    [TypeGuid("{005EF395-B0C2-4BE1-85B0-7092652805F2}")]
    [AssociatedOnlineHelpTopic("elrevia_softmotion.chm::/_sm_cmd_enable_softmotion.htm")]
    public class EnableSoftMotionCommand : IStandardCommand
	{
		#region ICommand Members

		public Guid Category
		{
			get { return CH.GUID_DEVICECMDCATEGORY; }
		}

		public string Name
		{
            get { return Strings.Cmd_EnableSoftMotion_Name; }
		}

		public string Description
		{
            get { return Strings.Cmd_EnableSoftMotion_Desc; }
		}

		public string ToolTipText
		{
			get { return Name; }
		}

		public Icon SmallIcon
		{
			get { return null; }
		}

		public Icon LargeIcon
		{
			get { return null; }
		}

		public bool Enabled
		{
			get { return true; }
		}

        public string[] BatchCommand
		{
			get { return new string[] { "softmotion", "enable" }; }
		}

		public void AddedToUI()
		{
		}

		/// <summary>
		/// Turns the current selection into its root device's name as the only argument, or an
		/// empty array when there is no such device.
		/// </summary>
		public string[] CreateBatchArguments()
		{
			IDeviceObject dev = CH.GetRootOfSelectedObject();
			if (dev == null)
				return new string[] { };
			return new string[] { dev.MetaObject.Name };
		}

		/// <summary>
		/// Needs exactly one argument and an open primary project. It reports failure if the name
		/// does not resolve to a device, if the status is not Possible, or if enabling returns
		/// false.
		/// </summary>
		public void ExecuteBatch(string[] arguments)
		{
            IProject prj = APEnvironment.Engine.Projects.PrimaryProject;
			if (arguments.Length != 1 || prj == null)
			{
				APEnvironment.MessageService.Error(Strings.Err_EnableSM_InvalidArgs,
                    "Err_EnableSM_InvalidArgs");
				return;
			}
			string stDeviceName = arguments[0];
            IDeviceObject dev = CH.FindRootDeviceByName(prj.Handle, stDeviceName);
            if (dev == null || !CH.SmStatusIsPossible((IDeviceObject5)dev) || !CH.EnableSoftMotion(dev))
            {
                APEnvironment.MessageService.Error(Strings.Err_EnableSM_Failed,
                    "Err_EnableSM_Failed");
            }
		}

		/// <summary>
		/// In a context menu it shows only in the device tree and judges the selected device
		/// itself; elsewhere it judges the root of the selection. In both cases the device must
		/// have no parent and a status of Possible.
		/// </summary>
		public bool IsVisible(bool bContextMenu)
		{
			if (bContextMenu && !CH.IsDeviceTreeActiveView())
				return false;
			IDeviceObject dev;
			if (bContextMenu)
				dev = CH.GetSelectedDevice();
			else
				dev = CH.GetRootOfSelectedObject();

			return dev != null && dev.MetaObject.ParentObjectGuid == Guid.Empty &&
				SoftMotionPLCSettings.GetStatus((IDeviceObject5)dev) == ESoftMotionPLCStatus.Possible;
		}

		public void RemovedFromUI()
		{
		}

		#endregion
	}

	#endregion
}
