/*
 * Plugs into the navigator tree with a filter callback and a rendering callback. The filter hides
 * target visualization, visualization manager and global image pool objects. For each drawn node,
 * the rendering callback reads the node's object and its parent, shows the object name for child
 * device objects that are not keys in SLOTDEVICENAMEDICTIONARY, then scans objectsToChange in
 * order and replaces the text with the DisplayName of the first entry that matches.
 * ObjectInstanceInfo holds one such rule, combining type, device, parent device, name regex and
 * empty-slot tests, and it keeps state between calls.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.ImagePool;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.PlcLogicObject;
using _3S.ElreVia.VisualObject;
using Lorvolin.GMProgrammer.GMCommon;
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Lorvolin.GMProgrammer.GMObjectManagement {
    [TypeGuid("{7BBE045C-1BF8-4446-855E-CFC5026B923F}")]
    public class NavigatorExtension :  INavigatorControlExtension{
        #region INavigatorControlExtension メンバ
        public NavigatorControlFilterCallback GetAdditionalFilterCallback(INavigatorControl control) {
            // Returning the method group creates the same kind of delegate that the rendering
            // method builds explicitly.
            return ObjectFilterCallback;
        }

        public NavigatorRenderingCallback GetAdditionalRenderingCallback(INavigatorControl control) {
            return new NavigatorRenderingCallback(this.AdditionalRenderingCallback);
        }
        #endregion INavigatorControlExtension メンバ

        /// <summary>
        /// Objects of the three excluded types and their subtypes are dropped; every other object
        /// stays in the tree.
        /// </summary>
        private bool ObjectFilterCallback(INavigatorControl control, IMetaObjectStub mos, object data) {

            if(typeof(ITargetVisualizationObject).IsAssignableFrom(mos.ObjectType)) return false;
            if(typeof(IVisualManagerObject).IsAssignableFrom(mos.ObjectType)) return false;
            if(typeof(IGlobalImagePoolObject).IsAssignableFrom(mos.ObjectType)) return false;

                return true;
        }


        /// <summary>
        /// Order matters because the first matching entry wins. Each folder entry matches when its
        /// regex finds a hit anywhere in the folder name, so for example "SystemVar" is checked
        /// before "3_System". The strings here are instanceName patterns; no entry sets
        /// replaceName.
        /// </summary>
        private ObjectInstanceInfo[] objectsToChange = new ObjectInstanceInfo[]{
                //型			名称				対象デバイス 親デバイス 特殊条件          属性名     置換名
                new ObjectInstanceInfo(typeof(IPlcLogicObject),GMCommon.Properties.Resources.NAVIGATOR_TEXT_PLC_LOGIC),  
                new ObjectInstanceInfo(typeof(IFolderObject),GMCommon.Properties.Resources.NAVIGATOR_TEXT_FOLDER_MOTION, null, null, false, "1_Motion"),  
                new ObjectInstanceInfo(typeof(IFolderObject),GMCommon.Properties.Resources.NAVIGATOR_TEXT_FOLDER_USER, null, null, false, "2_User"),  
                new ObjectInstanceInfo(typeof(IFolderObject),GMCommon.Properties.Resources.NAVIGATOR_TEXT_FOLDER_SYSTEMVAR, null, null, false, "SystemVar"),  
                new ObjectInstanceInfo(typeof(IFolderObject),GMCommon.Properties.Resources.NAVIGATOR_TEXT_FOLDER_SYSTEM, null, null, false, "3_System"),  
                new ObjectInstanceInfo(typeof(IVisualManagerObject),GMCommon.Properties.Resources.NAVIGATOR_TEXT_VISUALIZATION_MANAGER, null, null, false, "VisualizationManager"),  
                new ObjectInstanceInfo(typeof(ITargetVisualizationObject),GMCommon.Properties.Resources.NAVIGATOR_TEXT_TARGET_VISUALIZATION, null, null, false, "TargetVisualization"),  
        };

        //ツリー試料機能の追加
        private void AdditionalRenderingCallback(INavigatorControl c, IMetaObjectStub mos, object data, ref string stText, ref Color foreColor, ref Color backColor, ref FontStyle fontStyle, ref Icon[] decoratingIcons) {
            if(mos != null) {
                // The object and its parent are read by project handle and GUID; a missing parent
                // GUID leaves parent null.
                IMetaObject target = SystemInstances.ObjectMgr.GetObjectToRead(mos.ProjectHandle, mos.ObjectGuid);
                IMetaObject parent = null;
                if(mos.ParentObjectGuid != Guid.Empty) {
                    parent = SystemInstances.ObjectMgr.GetObjectToRead(mos.ProjectHandle, mos.ParentObjectGuid);
                }
                Tuple<int, String> curDeviceIdAndType = null;
                IDeviceObject curDeviceObject = null;

                // チェックデバイス設定
                if (typeof(IDeviceObject).IsAssignableFrom(mos.ObjectType) &&
                    (curDeviceObject = target?.Object as IDeviceObject) != null)
                {
                    // The key pairs the device type with the upper-cased id, so lookups use the
                    // upper-case form of the id.
                    curDeviceIdAndType = Tuple.Create(curDeviceObject.DeviceIdentification.Type, curDeviceObject.DeviceIdentification.Id.ToUpper());
                }
                // 親デバイスがあるかつ、設定したデバイスがPLCSettingsに無いものの場合のみ(ID,名称)
                if (target != null && target.ParentObjectGuid != Guid.Empty)
                {
                    if (typeof(IDeviceObject).IsAssignableFrom(mos.ObjectType) &&
                        !GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY.ContainsKey(curDeviceIdAndType))
                    {
                        // The device shows its own object name instead of the text supplied by the
                        // navigator, but this can still be overridden by the table scan below.
                        stText = target.Name;
                    }
                }

                // OPシステムメンテのオブジェクト名称を切り替える処理
                foreach(ObjectInstanceInfo objInfo in objectsToChange) {
                    // Each entry is tested against the current stText, which may already have been
                    // changed to target.Name above.
                    if(objInfo.IsSameObject(target, parent, stText, mos)) {
                        stText = objInfo.DisplayName;
                        break;
                    }
                }
            }
        }
    }



    
    /// <summary>
    /// One rename rule for the navigator. IsSameObject applies its tests in a fixed order, and the
    /// first one that fails returns false. On a match it sets displayNameReady, after which
    /// DisplayName returns the prepared text.
    /// </summary>
    public class ObjectInstanceInfo {
        private Type instanceType;
        private DeviceIdAndType targetDevice;
        private DeviceIdAndType parentDevice;
        
        private bool deviceCheck;
        /// <summary>
        /// This starts false and is set true by the first successful match; nothing resets it.
        /// </summary>
        private bool displayNameReady = false;
        private string instanceName;
        private string replaceName;
        private string displayName;

        /// <summary>
        /// The parameter order is type, display name, target device, parent device, slot check,
        /// name regex and replacement; callers in the table pass the regex in sixth place.
        /// </summary>
        internal ObjectInstanceInfo(Type instanceType
            , string displayName = null
            , DeviceIdAndType targetDevice = null
            , DeviceIdAndType parentDevice = null
            , bool deviceCheck = false
            , string instanceName = null,
            string replaceName = null) {
            this.instanceType = instanceType;
            this.displayName = displayName;
            this.targetDevice = targetDevice;
            this.parentDevice = parentDevice;
            this.deviceCheck = deviceCheck;
            this.instanceName = instanceName;
            this.replaceName = replaceName;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string DisplayName {
            get {
                // Until some call to IsSameObject has matched, this returns null even when a
                // display name was given to the constructor.
                if(!this.displayNameReady) {
                    return null;
                }
                return this.displayName;
            }
            private set {
                this.displayName = value;
            }
        }

        /// <summary>
        /// 同じか
        /// </summary>
        /// <param name="target">対象オブジェクト</param>
        /// <param name="parent">親オブジェクト（対象オブジェクトがデバイスの場合は不要）</param>
        /// <param name="stText">対象名</param>
        /// <param name="mos">対象</param>
        /// <returns></returns>
        public bool IsSameObject(IMetaObject target,IMetaObject parent, string stText, IMetaObjectStub mos) {
            //１－対象なし
            if(target == null) {
                return false;
            }

            //２－名称
            if (!this.IsDisplayNameReady(stText)) {
                return false;
            }
            //３－タイプ
            if(this.instanceType != null) {
                // IsAssignableFrom also accepts subtypes, so for example an entry for
                // IFolderObject matches any type derived from it.
                if(!this.instanceType.IsAssignableFrom(mos.ObjectType)) {
                    return false;
                }
            }
            //４－対象デバイス
            if(this.targetDevice != null) {
                IDeviceObject targetObj;
                if(typeof(IDeviceObject).IsAssignableFrom(mos.ObjectType) &&
                    (targetObj = target?.Object as IDeviceObject) != null) {
                    // The id is upper-cased before comparison, so the DeviceIdAndType given for a
                    // rule must use upper-case ids to match.
                    DeviceIdAndType targetInfo = new DeviceIdAndType(targetObj.DeviceIdentification.Id.ToUpper(), targetObj.DeviceIdentification.Type);
                    if(!this.targetDevice.Equals(targetInfo)) {
                        return false;
                    }
                } else {
                    return false;
                }
            }
            //５－親デバイス
            if(this.parentDevice != null) {
                IDeviceObject parentObj;
                // A rule with a parent device never matches a top-level object, because parent is
                // null there.
                if((parentObj = parent?.Object as IDeviceObject) != null) {
                    DeviceIdAndType parentInfo = new DeviceIdAndType(parentObj.DeviceIdentification.Id.ToUpper(), parentObj.DeviceIdentification.Type);
                    if(!this.parentDevice.Equals(parentInfo)) {
                        return false;
                    }
                } else {
                    return false;
                }
            }
            //６－属性名
            if(this.instanceName != null) {
                //正規表現で判断
                if(!Regex.IsMatch(target?.Name, this.instanceName)) {
                    return false;
                }
            }
            //７－特殊条件１
            if(this.deviceCheck) {
                // With this flag set, only slot devices are accepted, and only while their slot
                // holds no device.
                ISlotDeviceObject2 mapidDevObj;
                if(typeof(ISlotDeviceObject2).IsAssignableFrom(mos.ObjectType) &&
                    (mapidDevObj = target.Object as ISlotDeviceObject2) != null) {
                    if(mapidDevObj.HasDevice) {
                        return false;
                    }
                } else {
                    return false;
                }
            }
            //上記で分からない場合でも中断できる分は中断する（以降編集しない）
            //中断されたかどうかは下の区別に使われます
            this.displayNameReady = true;
            return true;
        }

        /// <summary>
        /// Prepares displayName from the rendered text and reports whether a name is available; a
        /// rule without a type never becomes ready.
        /// </summary>
        private bool IsDisplayNameReady(string targetName) {
            //８－対象名
            if(this.instanceType == null) {
                return false;
            }

            //８－１－置換名
            if(this.replaceName != null) {
                if(targetName == null) {
                    return false;
                }
                if(this.instanceName == null) {
                    return false;
                }
                // The replacement is applied to the rendered text, not the object's name; for
                // example, pattern "^A" with replacement "B" turns "A1" into "B1".
                this.displayName = Regex.Replace(targetName, this.instanceName, this.replaceName);
            }
            if(string.IsNullOrEmpty(displayName)) {
                if(string.IsNullOrEmpty(targetName)) {
                    return false;
                }
                // When no name was configured, the current text is used. The field is kept on the
                // instance, so later calls find it already set and keep that first text.
                this.displayName = targetName;
            }
            return true;
        }
    }
}
