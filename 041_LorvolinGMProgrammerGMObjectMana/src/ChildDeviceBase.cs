/*
 * Tracks one child device entry: a Pedigree snapshot of an existing object tree, the device
 * description chosen for it, and whether it is marked deleted. Set, Delete and Copy change Data
 * and Deleted together, and Entry asks the Pedigree to recreate the snapshot under a new parent.
 */
using System;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    // コピー元用
    internal class ChildDeviceBase
    {
        private Pedigree pedigree = default;

        public IMetaObject MetaObject { get => pedigree?.MetaObject; }
        public IDeviceObject DeviceObject { get => pedigree?.DeviceObject; }
        public IDeviceDescription Data { get; protected set; } = default;

        public bool Deleted { get; protected set; } = false;

        public ChildDeviceBase(IMetaObject obj = default) 
        {
            // Without an object there is no Pedigree and the entry starts as deleted, so Entry
            // returns Guid.Empty.
            pedigree = obj == default ? default : new Pedigree(obj);

            Data = default;
            Deleted = (obj == default);
        }

        public virtual void Set(IDeviceDescription desc)
        {
            // A null description keeps the previous Data, yet the entry is still marked as not
            // deleted.
            if (desc != default)
            {
                Data = desc;
            }

            // 再開
            Deleted = false;
        }

        public virtual void Copy(object obj)
        {
            ChildDeviceBase childObj = obj as ChildDeviceBase;
            if (childObj != default)
            {
                // The Pedigree is shared with the source object rather than rebuilt.
                pedigree = childObj.pedigree;
                Data = childObj.Data;

                // 削除状態コピー
                Deleted = childObj.Deleted;
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        public virtual void Delete() 
        {
            Data = default;
            // データを登録するのではなく削除
            Deleted = true;
        }

        public Guid Entry(int handle, System.Guid id, string name = null)
        {
            System.Guid result = new System.Guid();
            if (pedigree != default)
            {
                result = pedigree.Entry(handle, id, name);
            }

            return result;
        }
    }
}
