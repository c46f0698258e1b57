/*
 * Supplies default behaviour for the plugin's custom commands, which subclasses override. Most
 * defaults do nothing or return empty values, and since Enabled asks IsVisible(false), a command
 * stays unavailable until IsVisible is overridden. GetSelectedObject gives subclasses the object
 * behind the selected tree node.
 */
using System;

using System.Drawing;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;

using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    /* 本プラグイン標準のカスタムコマンド情報 */
    public class CustomCommandBase
    {
        /* カテゴリ設定 */
        public virtual Guid Category => GMProgrammerGuidDefine.GMADDDEVICECATEGORY;

        /* スモールイメージの取得 */
        /* スモールイメージが定義されていない場合は、nullの返答 */
        public virtual Icon SmallIcon => null;

        /* ラージイメージの取得 */
        /* ラージイメージが定義されていない場合は、SmallIconが設定されている */
        public virtual Icon LargeIcon => SmallIcon;

        /* バッチコマンドの設定 */
        public virtual string[] BatchCommand => new string[0];

        /* 現在の状態で利用できるか */
        public virtual bool Enabled => IsVisible(false);

        /* 表示されているか（利用できるか） */
        public virtual bool IsVisible(bool bContextMenu)
        {
            // Returning false hides the command in every context and, through Enabled, also
            // disables it.
            return false;
        }

        /* CoDeSysに組み込まれたとき呼び出されるメソッド */
        public virtual void AddedToUI()
        {
        }

        /* CoDeSysにから取り除かれたとき呼び出されるメソッド */
        public virtual void RemovedFromUI()
        {
        }

        /* バッチコマンドオプション内からの呼び出し */
        public virtual void ExecuteBatch(string[] arguments)
        {
        }

        /* バッチ内容を作成する場合 */
        public virtual string[] CreateBatchArguments()
        {
            return new string[0];
        }

        /* 選択ノードを取得 */
        protected IMetaObject GetSelectedObject(bool all = true)
        {
            ISVNode treenode = GMStructuredViewHelper.GetSelectedNode();
            //コマンドカスタマイズ時は、ここを修正
            if (treenode != null)
            {
                // Because | binds tighter than ||, this reads (all | device) || connector: with
                // all true any selected node's object is returned, and with all false only device
                // or explicit connector nodes pass.
                if (all | (typeof(IDeviceObject).IsAssignableFrom(treenode.ObjectType)) || typeof(IExplicitConnector).IsAssignableFrom(treenode.ObjectType))
                {
                    IMetaObject selobj = treenode.GetObjectToRead();
                    return selobj;
                }
            }

            // Null means no node is selected or the filter above rejected its type.
            return null;
        }
    }
}
