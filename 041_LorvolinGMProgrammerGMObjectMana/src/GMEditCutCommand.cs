/*
 * Customizes the standard cut command the same way the copy command is customized: the base
 * enabled logic and pass-throughs stay, and only the per-node visibility check changes. Default
 * objects, Robot bodies and children of the Unit_Configuration parameter object cannot be cut, so
 * a selection containing any of them hides the command.
 */
namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    using Lorvolin.GMProgrammer.GMCommon;
    using _3S.ElreVia.Core.Commands;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.Objects;

    /// <summary>
    /// GM Edit cut コマンド
    /// </summary>
    [TypeGuid("{76CE6C45-5F6B-4532-A11C-6CFEB05C7BB2}")]
    public class GMEditCutCommand : GMEditCommandBase, ICustomizedStandardCommand
    {
        /// <summary>
        /// 元のコマンドのGUID（OEMのGUIDが設定される）
        /// </summary>
        public override System.Guid OriginalCommandGuid
        {
            // Ties this customization to the cut command.
            get { return GMProgrammerGuidDefine.GUIDEDITCUTCOMMAND; }
        }

        /// <summary>
        /// コマンドの表示可否
        /// </summary>
        /// <remarks>複数選択時にnodeが複数指定されてるので、それに対してチェックを行う</remarks>
        /// <returns>true:表示、false:非表示</returns>
        protected override bool CheckVisibleCommand(ISVNode node)
        {
            if (node != null)
            {
                // 切り取りを行わないオブジェクト
                if (GMStructuredViewHelper.CheckDefaultObject(node))
                {
                    return false;
                }

                // Robot：Robot本体（ICI_PV700）、Robot本体（SXLシリーズ）
                if (GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), DeviceIdentifire.Robot) || 
                    GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), DeviceIdentifire.RobotSXL))
                {
                    // Robot bodies are caught here even though CheckDefaultObject let them
                    // through.
                    return false;
                }

                // Unit_Configurationの子要素
                if (GMStructuredViewHelper.IsParent(node, SpecifiedObject.UnitConfigurationParam) &&
                    node.Parent.GetObjectToRead().Name == "Unit_Configuration")
                {
                    // Applies only when the parent's object name is exactly "Unit_Configuration".
                    return false;
                }
            }
            return true;
        }
    }
}
