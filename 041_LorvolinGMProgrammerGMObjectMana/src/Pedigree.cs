/*
 * Captures a meta object and, recursively, every sub object that can be resolved, as a tree fixed
 * at construction. Entry replays the tree: it adds a clone of this node's device object under a
 * given parent, then enters each child under the object just created, so the copy keeps the
 * original hierarchy. CreateName picks a name not yet used in the source object's project.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using _3S.ElreVia.Core;
using _3S.ElreVia.Utilities;
using System.Runtime.InteropServices;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    // コピー元用
    internal class Pedigree
    {
        public IMetaObject MetaObject { get; } = default;

        private List<Pedigree> children = new List<Pedigree>();

        public Pedigree(IMetaObject obj)
        {
            MetaObject = obj;

            // obj 直下のメタオブジェクトを列挙して登録していく
            children.Clear();
            // Sub objects that cannot be resolved are left out, so the copy can have fewer nodes
            // than the original.
            foreach (Guid child in obj.SubObjectGuids)
            {
                IMetaObject subObj = GMObjectsHelper.GetMetaObject(obj.ProjectHandle, child);
                if (subObj != default)
                {
                    children.Add(new Pedigree(subObj));
                }
            }
        }

        public IDeviceObject DeviceObject { get => MetaObject?.Object as IDeviceObject; }

        public System.Guid Entry(int handle, Guid target, string name = default)
        {
            System.Guid result = new System.Guid();
            // Children are entered without a name, so every node below the top derives its own
            // name through CreateName.
            if (name == default)
            {
                name = CreateName(MetaObject.Name);
            }

            // A blank name skips both the add and the children, and Guid.Empty is returned.
            if (!String.IsNullOrWhiteSpace(name))
            {
                // 追加
                result = 
                _3S.ElreVia.Core.SystemInstances.ObjectMgr.AddObject(
                    handle, // プロジェクトハンドル
                    target, // 追加先
                    Guid.NewGuid(), // 追加GUID
                    DeviceObject.Clone() as IObject, // 追加オブジェクト
                    name, // 名前
                    -1 // 順番
                    );

                foreach (var child in children)
                {
                    child.Entry(handle, result);
                }
            }
            return result;
        }
        private string CreateName(string basename) {
            if (!String.IsNullOrWhiteSpace(basename))
            {
                if (GMObjectsHelper.IsEmptyName(basename))
                {
                    return basename;
                }

                // A trailing underscore and number is stripped and counting restarts: if "Motor_2"
                // is taken, the candidates are "Motor", then "Motor_1", "Motor_2" and so on until
                // IsUniqueIdentifier accepts one.
                if (Regex.IsMatch(basename, "(.+)_[0-9]+"))
                {
                    basename = Regex.Replace(basename, "(.+)_[0-9]+", "$1");
                }
                string result = basename;
                int cnt = 0;

                while (!GMObjectsHelper.IsUniqueIdentifier(MetaObject.ProjectHandle, result))
                {
                    result = string.Format("{0}_{1}", basename, ++cnt);
                }
                return result;
            }
            else 
            {
                return System.String.Empty;
            }
        }
    }
}
