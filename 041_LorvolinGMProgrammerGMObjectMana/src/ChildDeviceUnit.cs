/*
 * Models one numbered slot of a unit. Its display name and model text come from a newly chosen
 * description (Data) when there is one, and otherwise from the device already in the slot; IsEmpty
 * decides when neither applies. Copy runs the base copy and then writes the source slot's node
 * into PasteFrom. Set replaces PasteFrom with a new empty stream, so choosing a new description
 * drops any copied content.
 */
using System.IO;
using System.Text.RegularExpressions;

using Lorvolin.GMProgrammer.GMCommon;
using System;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.DeviceObject;

    // デバイス追加ユニット用の子ノードはクラスの入れ違いの扱い
    internal class ChildDeviceUnit : ChildDeviceBase, IChildDevice
    {
        public int Number { get; private set; } = 0;
        public ChildDeviceUnit(int number, IMetaObject obj = default) : base(obj)
        {
            Number = number;
        }

        public string Name {
            get {
                string name = string.Empty;
                if (!IsEmpty())
                {
                    // Example: slot 2 whose type and id pair is in SLOTDEVICENAMEDICTIONARY under
                    // X is shown as "Slot2_X"; a pair not in it gives "Slot2_Unknown".
                    name = string.Format("Slot{0}_{1}", Number, GetBaseName());
                }
                else 
                {
                    name = GMCommon.Properties.Resources.DEVICE_MANAGEMENT_TEXT_EMPTY;
                }
                return name;
            }
        }

        public string Model
        {
            get
            {
                string model = string.Empty;
                // A chosen description takes precedence over the device in the slot, and a deleted
                // slot shows the empty text even if a device is still present.
                if (!Deleted && Data != null)
                {
                    model = Data.DeviceInfo.Name;
                }
                else
                {
                    if (!Deleted && DeviceObject is ISlotDeviceObject2 device && device.HasDevice)
                    {
                        model = DeviceObject.DeviceInfo.Name;
                    }
                    else
                    {
                        model = GMCommon.Properties.Resources.DEVICE_MANAGEMENT_TEXT_EMPTY;
                    }
                }
                return model;
            }
        }

        public Stream PasteFrom { get; set; } = new MemoryStream();


        public bool IsEmpty()
        {
            // Empty when deleted, or when nothing is chosen and the slot either has no object or
            // its object's name contains Empty followed by digits, such as "Empty3".
            return (Deleted || (Data == null && (MetaObject == null || Regex.IsMatch(MetaObject.Name, "Empty([0-9]+)"))));
        }


        public IChildDevice Clone()
        {
            // The clone keeps Number and MetaObject, builds its own Pedigree from that object and
            // starts with a fresh PasteFrom stream.
            ChildDeviceUnit clone = new ChildDeviceUnit(Number, MetaObject);
            // Data、Deleted 設定
            if (Deleted)
            {
                clone.Delete();
            }
            else 
            {
                clone.Set(Data);
            }
            return clone;
        }

        public override void Copy(object obj)
        {
            base.Copy(obj);

            // 自らのPasteFromにコピー先のデバイスを登録しておく
            ChildDeviceUnit childObj = obj as ChildDeviceUnit;
            if (childObj != default)
            {
                // Only a source whose object name does not match Empty followed by digits is
                // written to the stream.
                if (childObj.DeviceObject != null && !Regex.IsMatch(((IObject)childObj.DeviceObject).MetaObject.Name, "Empty([0-9]+)"))
                {
                    ISVNode srcNode = GMStructuredViewHelper.GetNode(((IObject)childObj.DeviceObject).MetaObject.ObjectGuid);

                    // The node is copied only when the source's model text equals the name of the
                    // device now in that node, and the stream is rewound so a later read starts at
                    // the beginning.
                    if (childObj.Model.Equals(((ISlotDeviceObject)srcNode.GetObjectToRead().Object).GetDeviceObject().DeviceInfo.Name))
                    {
                        srcNode.CopyToStream(PasteFrom);
                        PasteFrom.Seek(0, SeekOrigin.Begin);
                    }
                }
            }
        }

        public override void Set(IDeviceDescription desc)
        {
            base.Set(desc);

            PasteFrom = new MemoryStream();
        }
        private string GetBaseName() {
            // Type and id come from Data when it is set and otherwise from DeviceObject; the id is
            // upper-cased before it forms the dictionary key.
            var type = Data != null ? Data.DeviceIdentification.Type : DeviceObject.DeviceIdentification.Type;
            var id = (Data != null ? Data.DeviceIdentification.Id : DeviceObject.DeviceIdentification.Id).ToUpper();

            if (Data != null)
            {
                type = Data.DeviceIdentification.Type;
                id = Data.DeviceIdentification.Id.ToUpper();
            }

            var tup = Tuple.Create(type, id);
            if (tup != null && GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY.ContainsKey(tup))
            {
                return GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY[tup];
            }
            else 
            {
                return "Unknown";
            }

        }
    }
}
