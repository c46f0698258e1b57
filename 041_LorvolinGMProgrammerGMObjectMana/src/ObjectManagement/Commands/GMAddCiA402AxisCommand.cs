/*
 * Customizes the standard add-CiA402-axis command so that, on a GM Series 1P device, adding an
 * axis adds a parent connector to the selected device through its generic interface. ExecuteBatch
 * counts the device's existing matching parent connectors to pick the next connector id.
 * CreateConnector builds connector XML from the device repository, and AddConnector hands that XML
 * to the device's "AddConnector" function. AddConnector then reopens the device for modification,
 * configures its connectors and writes it back, using SetLogicalDeviceNumber to fetch the device
 * object of the module in the new connector. On any other device the base command runs unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core.Objects;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    /// <summary>
    /// [Add CiA402 Axis]コマンド
    /// </summary>
    [TypeGuid("{804BED24-D913-4C06-AA4F-CB401E1E1172}")]
    public class GMAddCiA402AxisCommand : GMEditCommandBase, ICustomizedStandardCommand
    {
        /// <summary>
        /// Connector ids for added axes start at this value; the id of a new axis is this base plus
        /// a number above every matching parent connector already present.
        /// </summary>
        private static readonly int CONNECTORSTARTID = 1000;

        public override Guid OriginalCommandGuid
        {
            get
            {
                return GMProgrammerGuidDefine.COMMANDADDSOFTMOTIONCIA402AXIS;
            }
        }

        // Module/Type at end of Connector for GM Series 1P
        private IEnumerable<int> ModuleTypes
        {
            get
            {
                // IsGenericConnector counts parent connectors of either of these two module types
                // as existing axes, while CreateConnector always writes 1279 into the new
                // connector.
                return Fun.Tuple(1279, 1278);
            }
        }

        /// <summary>
        /// Every early exit in the GM Series 1P branch ends silently: no selected device, no
        /// generic interface, no "AddConnector" function, or no XML from CreateConnector. An error
        /// message appears only when AddConnector returns false.
        /// </summary>
        public override void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            // GM Series 1Pの場合のみ、軸追加の動作を変更する。
            if (GMObjectsHelper.IsGM1PDevice())
            {
                IMetaObject metaObj = this.GetSelectedObject();
                // A selected explicit connector, or any object that is not IDeviceObject16, gives
                // null here, so nothing is added.
                var device = (metaObj?.Object) as IDeviceObject16;
                if (device != null)
                {
                    var genericInterface_dic = (device) as IGenericInterfaceExtensionProvider;
                    // ジェネリックインタフェースを使って軸を追加する。
                    if (genericInterface_dic != null && genericInterface_dic.IsFunctionAvailable("AddConnector") == true)
                    {
                        // 最後の"CiA402 Axis(Integer)"のモジュールの連番を求める。
                        // 全Connectorから、Parentなものを抽出し、その中で、指定したModulTypeを満たすものの数を数える。
                        var genericConnectors = Fun.Cast<IConnector>(device.Connectors).Where(IsGenericConnector).ToList();
                        // The next number is the larger of the matching-connector count and one
                        // above the highest id offset, so gaps never lead to a reused id. Ids 1000
                        // and 1001 give max(2, 2) = 2 and new id 1002; ids 1000 and 1005 give
                        // max(2, 6) = 6 and id 1006; no connectors give 0 and id 1000.
                        var connectorCountWithModuleType = Math.Max(genericConnectors.Count,
                                                            genericConnectors.Select(c => c.ConnectorId - CONNECTORSTARTID + 1).DefaultIfEmpty(0).Max());

                        // コネクタを追加する。
                        string stConnector = CreateConnector(device.DeviceIdentification.Type, connectorCountWithModuleType);
                        // CreateConnector adds CONNECTORSTARTID to the same number, so the id
                        // written in the XML equals the id AddConnector searches for. A null XML
                        // skips both the add and the error message.
                        if (stConnector != null &&
                            AddConnector(device, stConnector, CONNECTORSTARTID + connectorCountWithModuleType, out IDeviceObject dummy) == false)
                        {
                            SystemInstances.Engine.MessageService.Error(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.MSG_ERROR_ADDING_CONNECTOR_FAILED);
                        }
                    }
                }
            }
            else
            {
                // 元々の処理。
                base.ExecuteBatch(arguments, originalCommand);
            }
        }

        /// <summary>
        /// プロジェクトナビゲーター上で選択されているオブジェクトを返します。
        /// </summary>
        /// <returns>IMetaObject</returns>
        private IMetaObject GetSelectedObject()
        {
            // Only a node whose object type is a device or an explicit connector yields an object,
            // opened for reading. No selection, or any other node type, gives null.
            var node = GMStructuredViewHelper.GetSelectedNode();
            if (node != null)
            {
                if (typeof(IDeviceObject).IsAssignableFrom(node.ObjectType) || typeof(IExplicitConnector).IsAssignableFrom(node.ObjectType))
                {
                    return node.GetObjectToRead();
                }
            }

            return null;
        }

        /// <summary>
        /// Parentであり、かつ、ModuleTypesに指定したもののみ、trueを返すfilter関数。
        /// </summary>
        /// <param name="con">Connector</param>
        /// <returns>true：Matched / false：Not Matched</returns>
        private bool IsGenericConnector(IConnector con)
        {
            return (con.ConnectorRole == ConnectorRole.Parent && Fun.Exists(ModuleTypes, t => t == con.ModuleType));
        }

        /// <summary>
        /// CiA402 Axisを追加するためのConnectorを作成する。
        /// </summary>
        /// <param name="iType">Device.Type</param>
        /// <param name="iConnectorNo">Connector Id</param>
        /// <returns>Xml文字列</returns>
        private string CreateConnector(int iType, int iConnectorNo)
        {
            // Only device type 65 gets a connector; any other type returns null, and ExecuteBatch
            // then adds nothing.
            if (iType == 65)
            {
                // 該当するデバイスを追加するか否かをEtherCAT Configuratorと同じ方法で判定。
                string sModuleIdentifyInterface = "Common.SoftMotion.EtherCAT.DSP402";
                IDeviceRepository devRepository = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IDeviceRepository>() as IDeviceRepository;
                string sDeviceID = GMObjectsHelper.DeviceType == SpecifiedDeviceType.GM1P0900 ? "16A9 0009" : GMObjectsHelper.DeviceType == SpecifiedDeviceType.GM1P1600 ? "16A9 000A" : "16A9 000B";
                // The default module's version comes from the first repository description with
                // type 1027 and the chosen id string; if none is found, the version is null.
                string sModuleIdentifyDescription = devRepository.GetAllDevices()
                                                .Cast<IDeviceDescription>()
                                                .ToList()
                                                .Find(p => p.DeviceIdentification.Type == 1027 &&
                                                p.DeviceIdentification.Id == sDeviceID)?.DeviceIdentification?.Version;

                Version ver;
                // A missing or unparsable version returns null, so no connector is added and no
                // error is shown.
                if (Version.TryParse(sModuleIdentifyDescription, out ver) == false)
                {
                    return null;
                }
                // Placeholders: {0} connector id (CONNECTORSTARTID plus iConnectorNo), {1} host
                // path 1, {2} the interface name, {3} module type 1279, {4} device type 1027, {5}
                // the parsed version and {6} the device id. The single slot may stay empty.
                string sConnector = string.Format(@"<Connector connectorId=""{0}"" explicit=""false"" hostpath=""{1}"" interface=""{2}"" moduleType=""{3}"" role=""parent"">" +
                  @"  <Slot allowEmpty=""true"" count=""1"">" +
                  @"    <DefaultModule>" +
                  @"      <DeviceIdentification deviceType=""{4}"" deviceId=""{6}"" version=""{5}"" />" +
                  @"    </DefaultModule>" +
                  @"  </Slot>" +
                  @"</Connector>", CONNECTORSTARTID + iConnectorNo, 1, sModuleIdentifyInterface, 1279, 1027, ver, sDeviceID);

                return sConnector;
            }
            return null;
        }

        /// <summary>
        /// 引数で指定したXml文字列を使ってデバイスにConnectorを追加する。
        /// </summary>
        /// <param name="deviceR">デバイス</param>
        /// <param name="stConnector">Connector用Xml文字列</param>
        /// <param name="iConnectorNo">Connector Id</param>
        /// <param name="addedDeviceObject">追加したモジュール</param>
        /// <returns>true：追加成功 / false：追加失敗</returns>
        private bool AddConnector(IDeviceObject deviceR, string stConnector, int iConnectorNo, out IDeviceObject addedDeviceObject)
        {
            addedDeviceObject = null;
            IGenericInterfaceExtensionProvider genericInterface_dic = deviceR as IGenericInterfaceExtensionProvider;
            if (genericInterface_dic != null)
            {
                var ConnectorXML = new XmlDocument();
                ConnectorXML.LoadXml(stConnector);
                // Connectorを追加する。
                genericInterface_dic.CallFunction("AddConnector", ConnectorXML);

                // The device is fetched again for modification after the connector is added, so
                // the new connector appears in the loop below. A null meta object returns false
                // before anything is written back.
                IMetaObject metaObj = APEnvironment.ObjectMgr.GetObjectToModify(((IObject)deviceR).MetaObject);
                IDeviceObject connectDevice = null;
                if (metaObj == null)
                {
                    return false;
                }

                // The finally block writes the object back with SetObject even when the loop
                // returns false early or throws. Connector changes made before that point are
                // therefore kept.
                try
                {
                    foreach (IConnector conector in ((IDeviceObject)metaObj.Object).Connectors)
                    {
                        IConnector11 conector11 = conector as IConnector11;
                        if (conector11 == null)
                        {
                            // A single connector that is not IConnector11 ends the whole pass with
                            // false, which ExecuteBatch reports as an error.
                            return false;
                        }

                        if (conector.ConnectorRole == ConnectorRole.Child)
                        {
                            // Every child connector of the device, not only a new one, is set to
                            // always map in the bus cycle.
                            var con6 = ((IConnector6)conector11);
                            con6.AlwaysMapping = true;
                            conector11.AlwaysMappingMode = AlwaysMappingMode.AlwaysInBusCycle;
                        }
                        else if (conector.ConnectorRole == ConnectorRole.Parent)
                        {
                            // Only the parent connector whose id equals the new id is handled. If
                            // none matches, connectDevice stays null and the method still returns
                            // true.
                            if (conector.ConnectorId != iConnectorNo)
                            {
                                continue;
                            }
                            else
                            {
                                if (this.SetLogicalDeviceNumber(conector11, iConnectorNo, out connectDevice) == false)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    SystemInstances.ObjectMgr.SetObject(metaObj, true, null);
                }
                addedDeviceObject = connectDevice;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Moves the connector's module iterator to its first child, asks that module for an editor
        /// helper and then for the helper's connector, and returns that connector's device object.
        /// No child, no helper or no connector gives false with a null out value; no number is
        /// written here.
        /// </summary>
        private bool SetLogicalDeviceNumber(IConnector11 connector11, int connectorNo, out IDeviceObject addedDeviceObject)
        {
            IIoModuleIterator iIterator = ((IConnector5)(connector11)).CreateModuleIterator();
            if (iIterator.MoveToFirstChild() == false)
            {
                addedDeviceObject = null;
                return false;
            }

            IIoModuleEditorHelper helper = iIterator.Current.CreateEditorHelper();
            if (helper == null)
            {
                addedDeviceObject = null;
                return false;
            }

            IConnector6 connectorE = (IConnector6)(helper.GetConnector(true));
            if (connectorE == null)
            {
                addedDeviceObject = null;
                return false;
            }
            addedDeviceObject = connectorE.GetDeviceObject();
            return true;
        }
    }
}
